// Stands in for the Unity engine: PlayerPrefs (a plain working replacement, written from the game's calls).
// The values live in a dictionary and in one JSON file (given to Engine.Reset); Save writes the file.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public partial class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string filePath;

		internal static void Load(string path)
		{
			filePath = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (JProperty p in JObject.Parse(File.ReadAllText(path)).Properties())
			{
				if (p.Value.Type == JTokenType.Integer) values[p.Name] = p.Value.Value<int>();
				else if (p.Value.Type == JTokenType.Float) values[p.Name] = p.Value.Value<float>();
				else values[p.Name] = p.Value.Value<string>();
			}
		}

		public static void Save()
		{
			if (filePath != null) File.WriteAllText(filePath, JsonConvert.SerializeObject(values, Formatting.Indented));
		}

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteKey(string key) { values.Remove(key); }
	}
}
