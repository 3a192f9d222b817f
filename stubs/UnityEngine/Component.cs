// Stands in for the Unity engine: Component and Behaviour (a plain working replacement, written from the game's calls).
namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject go;
		// life-cycle state kept by the Engine
		internal bool awoken, started, enableSent;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
	}

	public partial class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}
}
