// Stands in for the Unity engine: Resources and TextAsset (a plain working replacement, written from the game's calls).
// Load(name) gives a prefab registered by Engine.NewPrefab, else a text asset read from the folder "Resources"
// next to the program (name plus any extension, e.g. .txt, .json, .bytes), else null.
using System;
using System.IO;

namespace UnityEngine
{
	public partial class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
		public override string ToString() { return text; }
	}

	public partial class Resources
	{
		public static Object Load(string path)
		{
			if (Engine.prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			if (files.Length == 0) return null;
			Array.Sort(files, StringComparer.Ordinal);
			byte[] data = File.ReadAllBytes(files[0]);
			return new TextAsset { name = Path.GetFileName(full), bytes = data, text = File.ReadAllText(files[0]) };
		}

		public static void UnloadAsset(Object asset) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
