// Stands in for the Unity engine: Debug, Application, rendering and animation components, attributes
// (a plain working replacement, written from the game's calls).
using System;

namespace UnityEngine
{
	public partial class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
		static string Text(object m) { return m == null ? "Null" : m.ToString(); }
	}

	public partial class StackTraceUtility
	{
		public static string ExtractStackTrace() { return Environment.StackTrace; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public partial class Application
	{
		internal static string levelName = "";
		// Settable for tests.
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string loadedLevelName { get { return levelName; } }
		// The level changes at the end of the current frame (or of the next frame when called between frames).
		public static void LoadLevel(string name) { Engine.pendingLevels.Add(new Engine.LevelLoad { name = name, additive = false }); }
		public static void LoadLevelAdditive(string name) { Engine.pendingLevels.Add(new Engine.LevelLoad { name = name, additive = true }); }
		public static void Quit() { Engine.Quit(); }
		public static bool isPlaying { get { return true; } }
	}

	public partial class RenderSettings
	{
		public static Color ambientLight { get; set; }
	}

	public partial class Material : Object
	{
		public Color color { get; set; } = Color.white;
	}

	public partial class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public partial class MeshRenderer : Renderer { }

	public partial class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string animation) { isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
	}

	public partial class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
		public void SetBool(string name, bool value) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public partial class SpaceAttribute : Attribute
	{
		public readonly float height;
		public SpaceAttribute() { height = 8; }
		public SpaceAttribute(float height) { this.height = height; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public partial class TooltipAttribute : Attribute
	{
		public readonly string tooltip;
		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public partial class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public partial class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public partial class HideInInspector : Attribute { }
}
