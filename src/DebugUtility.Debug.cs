/*
 * Passes each log call straight on to UnityEngine.Debug; string, int and float messages have their
 * own overloads, and the object overload takes everything else.
 */
namespace DebugUtility {

	/// <summary>
	/// The game's log calls, handed on to Unity's Debug.
	/// </summary>
	public static class Debug {

		public static void Log(string message) {
			UnityEngine.Debug.Log(message);
		}

		public static void Log(int message) {
			UnityEngine.Debug.Log(message);
		}

		public static void Log(float message) {
			UnityEngine.Debug.Log(message);
		}

		public static void Log(object message) {
			UnityEngine.Debug.Log(message);
		}

		/// <summary>
		/// Warnings and errors accept only strings.
		/// </summary>
		public static void LogWarning(string message) {
			UnityEngine.Debug.LogWarning(message);
		}

		public static void LogError(string message) {
			UnityEngine.Debug.LogError(message);
		}
	}
}
