using UnityEngine;

/// <summary>
/// One shared component of type T: the one already in the scene, or else a new object named after
/// T that carries it.
/// </summary>
public class Singleton<T> where T : MonoBehaviour {

	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)Object.FindObjectOfType(typeof(T));
				if (instance == null) {
					GameObject go = new GameObject(typeof(T).Name);
					instance = go.AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
