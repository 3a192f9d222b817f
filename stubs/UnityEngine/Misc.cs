// Stands in for the Unity engine: Debug, Application, rendering and animation components, attributes
// (a plain working replacement, written from the game's calls).
using System;

namespace UnityEngine
{
	public partial class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + Text(message)); }
		static string Text(object m) { return m == null ? "Null" : m.ToString(); }
	}

	public partial class StackTraceUtility
	{
		public static string ExtractStackTrace() { return Environment.StackTrace; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public partial class Application
	{
		// Settable for tests.
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		// An additive load leaves the loaded level as it was: the start's main scene, which has no name here.
		public static string loadedLevelName { get { return ""; } }
		// The level is added at the end of the current frame (or of the next frame when called between frames).
		public static void LoadLevelAdditive(string name) { Engine.pendingLevels.Add(name); }
		public static void Quit() { Engine.Quit(); }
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
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
	}

	public partial class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; return true; }
	}

	public partial class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public partial class SpaceAttribute : Attribute
	{
		public readonly float height;
		public SpaceAttribute(float height) { this.height = height; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public partial class TooltipAttribute : Attribute
	{
		public readonly string tooltip;
		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}
}
