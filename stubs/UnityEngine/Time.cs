// Stands in for the Unity engine: Time (a plain working replacement, written from the game's calls).
// Game time advances by a fixed step of 0.02 s each Engine.Frame().
namespace UnityEngine
{
	public partial class Time
	{
		internal const float Step = 0.02f;
		internal static int frames;

		public static float deltaTime { get { return Step; } }
		public static float time { get { return (float)(frames * (double)Step); } }
	}
}
