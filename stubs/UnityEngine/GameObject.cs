// Stands in for the Unity engine: GameObject (a plain working replacement, written from the game's calls).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isActive = true;
		internal bool isAsset;       // a prefab kept outside the scene (Engine.NewPrefab)
		internal bool wired;         // made by the scene wiring rule: stand-in components are added on first request
		readonly Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null, false) { }

		internal GameObject(string name, Transform parent, bool asset)
		{
			this.name = name;
			isAsset = asset;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			if (parent is null) { if (!asset) Engine.roots.Add(this); }
			else { tr.parentTr = parent; parent.children.Add(tr); }
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here, and CompareTag only compares strings, whereas
		/// Unity rejects a tag that is not defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool CompareTag(string t) { return tag == t; }

		public bool activeSelf { get { return isActive; } }
		public bool activeInHierarchy
		{
			get
			{
				GameObject g = this;
				while (true)
				{
					if (!g.isActive || g.destroyed) return false;
					if (g.tr.parentTr is null) return !g.isAsset;
					g = g.tr.parentTr.go;
				}
			}
		}

		public void SetActive(bool value)
		{
			if (isActive == value) return;
			bool wasActive = activeInHierarchy;
			isActive = value;
			if (wasActive != activeInHierarchy) Engine.ActiveChanged(this, !wasActive);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t) { return Engine.Attach(this, Engine.Create(t)); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type t)
		{
			foreach (Component c in components)
				if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			// On a wired object, a missing component is created, attached and returned here,
			// whereas Unity returns null when no component of the type is found.
			return wired ? Engine.AddOnRequest(this, t) : null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type || c.GetType().FullName == type) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) where T : Component
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			if (all.Length > 0) return all[0];
			// As above, a wired object gets a new component when none is found among its children,
			// where Unity would return null.
			return wired ? (T)Engine.AddOnRequest(this, typeof(T)) : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject g, bool includeInactive, List<T> list) where T : Component
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			foreach (Component c in g.components) if (c is T t && !c.destroyed) list.Add(t);
			foreach (Transform ch in g.tr.children) Collect(ch.go, includeInactive, list);
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options); }

		// Active objects only: a name anywhere, or a path "a/b/c" ("/a/b" from a root only).
		public static GameObject Find(string name)
		{
			GameObject g = Engine.Lookup(name, false);
			return g != null && g.activeInHierarchy ? g : null;
		}
	}
}
