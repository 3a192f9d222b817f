// Stands in for the Unity engine's player loop (no Unity equivalent as an API): the scene, the MonoBehaviour life cycle,
// coroutines, Invoke timers, SendMessage, Instantiate, Destroy and level loading, plus the scene wiring rule that replaces
// the editor's scene files (a plain working replacement, written from the game's calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		// Levels asked for with Application.LoadLevelAdditive, loaded at the end of the frame.
		internal static readonly List<string> pendingLevels = new List<string>();

		internal class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float repeat; }
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		class PendingDestroy { public Object obj; public double due; }
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Assembly stubs = typeof(GameObject).Assembly;
		static readonly List<Type> wiring = new List<Type>();
		const int WireDepth = 8;
		const double Eps = 1e-6;

		static double Now { get { return Time.frames * (double)Time.Step; } }

		public static IReadOnlyList<GameObject> Roots { get { return roots; } }

		// True once the game has quit (Quit, or Application.Quit); the player stops reading commands.
		public static bool HasQuit { get; private set; }

		// Empty world, Time 0, static engine state cleared, PlayerPrefs read from that JSON file.
		public static void Reset(string prefsFile)
		{
			foreach (GameObject g in AllInScene()) MarkDestroyed(g);
			foreach (GameObject g in prefabs.Values) foreach (GameObject s in Subtree(g)) MarkDestroyed(s);
			roots.Clear(); prefabs.Clear(); scenes.Clear(); pendingLevels.Clear();
			invokes.Clear(); coroutines.Clear(); destroys.Clear();
			Time.frames = 0;
			HasQuit = false;
			Random.InitState(0);
			Input.mousePosition = Vector3.zero;
			Input.multiTouchEnabled = true;
			// The device's connection: environment variable INTERNET_AVAILABLE ("0" = none; on by default).
			Application.internetReachability = Environment.GetEnvironmentVariable("INTERNET_AVAILABLE") == "0"
				? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
			RenderSettings.ambientLight = new Color();
			PlayerPrefs.Load(prefsFile);
		}

		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
		}

		// ---- scene wiring ----

		public static T Add<T>(GameObject go) where T : Component { return (T)Add(go, typeof(T)); }
		public static Component Add(GameObject go, Type t) { return Wire(go, t, 0); }

		// Fills each null public field (declared by the game, not by the stand-ins) typed GameObject, a Component type,
		// or an array or List of those, with new child objects named after the field (elements: name + index);
		// a child for a Component field carries that component, wired the same way. Then adds the component.
		static Component Wire(GameObject go, Type t, int depth)
		{
			Component comp = Create(t);
			bool wire = depth < WireDepth && !wiring.Contains(t);   // a type inside itself is not wired again
			wiring.Add(t);
			if (wire)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					if (f.DeclaringType.Assembly == stubs) continue;
					Type fieldType = f.FieldType;
					object current = f.GetValue(comp);
					if (Wireable(fieldType))
					{
						if (current == null) f.SetValue(comp, MakeChild(go, f.Name, fieldType, depth));
					}
					else if (fieldType.IsArray && Wireable(fieldType.GetElementType()))
					{
						Array a = (Array)current ?? Array.CreateInstance(fieldType.GetElementType(), 1);
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) == null) a.SetValue(MakeChild(go, f.Name + i, fieldType.GetElementType(), depth), i);
						f.SetValue(comp, a);
					}
					else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>) && Wireable(fieldType.GetGenericArguments()[0]))
					{
						IList l = (IList)current ?? (IList)Activator.CreateInstance(fieldType);
						if (l.Count == 0) l.Add(null);
						for (int i = 0; i < l.Count; i++)
							if (l[i] == null) l[i] = MakeChild(go, f.Name + i, fieldType.GetGenericArguments()[0], depth);
						f.SetValue(comp, l);
					}
				}
			wiring.RemoveAt(wiring.Count - 1);
			return Attach(go, comp);
		}

		static bool Wireable(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

		// The component type to add for a field or request of type t, or null when none can be added.
		static Type Addable(Type t)
		{
			if (t == typeof(Collider)) return typeof(BoxCollider);
			if (t.IsAbstract || t.IsInterface || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform)) return null;
			return typeof(Component).IsAssignableFrom(t) ? t : null;
		}

		static object MakeChild(GameObject parent, string name, Type t, int depth)
		{
			Type childType = t == typeof(GameObject) || t == typeof(Transform) ? t : Addable(t);
			if (childType == null) return null;
			GameObject child = new GameObject(name, parent.transform, false);
			child.wired = true;
			if (childType == typeof(GameObject)) return child;
			if (childType == typeof(Transform)) return child.transform;
			return Wire(child, childType, depth + 1);
		}

		// GetComponent / GetComponentInChildren on a wired object: a stand-in component is added on first request.
		internal static Component AddOnRequest(GameObject g, Type t)
		{
			Type addable = Addable(t);
			return addable != null && addable.Assembly == stubs ? g.AddComponent(addable) : null;
		}

		// ---- prefabs and scenes ----

		public static GameObject NewPrefab(string resourceName)
		{
			GameObject g = new GameObject(resourceName.Substring(resourceName.LastIndexOf('/') + 1), null, true);
			prefabs[resourceName] = g;
			return g;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Every load is additive: the level's objects join the scene and nothing is unloaded.
		static void LoadLevelNow(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			build();
		}

		// ---- finding ----

		public static GameObject FindAny(string pathOrName) { return Lookup(pathOrName, true); }

		internal static GameObject Lookup(string name, bool inactive)
		{
			if (name.Contains("/"))
			{
				// from a root; without a leading '/' also from any object
				string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
				List<GameObject> starts = new List<GameObject>(roots);
				if (!name.StartsWith("/")) starts.AddRange(AllInScene());
				foreach (GameObject s in starts)
				{
					if (s.name != parts[0]) continue;
					Transform t = parts.Length > 1 ? s.transform.Find(parts[1]) : s.transform;
					if (!(t is null) && (inactive || t.gameObject.activeInHierarchy)) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject g in AllInScene())
				if (g.name == name && (inactive || g.activeInHierarchy)) return g;
			return null;
		}

		internal static List<GameObject> AllInScene()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject r in roots.ToArray()) AddTree(r, list);
			return list;
		}

		internal static List<GameObject> Subtree(GameObject g)
		{
			List<GameObject> list = new List<GameObject>();
			AddTree(g, list);
			return list;
		}

		static void AddTree(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform c in g.transform.children.ToArray()) AddTree(c.gameObject, list);
		}

		// ---- components and life cycle ----

		internal static Component Create(Type t) { return (Component)Activator.CreateInstance(t, true); }

		internal static Component Attach(GameObject go, Component c)
		{
			c.go = go;
			go.components.Add(c);
			Awaken(c);
			return c;
		}

		// Awake (once) and OnEnable when the object is active in the scene.
		static void Awaken(Component c)
		{
			if (c.destroyed || !c.go.activeInHierarchy) return;
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (c is Behaviour b && b.enabled && !c.enableSent && !c.destroyed && c.go.activeInHierarchy)
			{
				c.enableSent = true;
				Call(c, "OnEnable");
			}
		}

		static void Disable(Component c)
		{
			if (!c.enableSent) return;
			c.enableSent = false;
			Call(c, "OnDisable");
		}

		// go's activeInHierarchy became `active`: the same goes for its children that are active themselves.
		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (active) Awaken(c);
				else
				{
					Disable(c);
					if (c is MonoBehaviour mb) StopCoroutines(co => co.owner == mb);
				}
			}
			foreach (Transform ch in go.transform.children.ToArray())
				if (ch.gameObject.isActive) ActiveChanged(ch.gameObject, active);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.go is null) return;
			if (b.enabled) Awaken(b);
			else Disable(b);
		}

		static bool Ready(Component c)
		{
			return !c.destroyed && c.awoken && ((Behaviour)c).enabled && c.go.activeInHierarchy;
		}

		// Calls a method by name on a MonoBehaviour (private too; with the value, or without when it takes none).
		// A method returning IEnumerator is started as a coroutine. Exceptions are logged, as Unity does.
		// Returns false when there is no such method.
		static bool Call(Component c, string name, object value = null, bool hasValue = false)
		{
			if (!(c is MonoBehaviour)) return false;
			MethodInfo pick = null;
			object[] args = null;
			MethodInfo[] methods = Methods(c.GetType(), name);
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (hasValue && ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{ pick = m; args = new[] { value }; break; }
			}
			if (pick == null)
				foreach (MethodInfo m in methods)
					if (m.GetParameters().Length == 0) { pick = m; args = new object[0]; break; }
			if (pick == null && !hasValue)
				foreach (MethodInfo m in methods)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1)
					{
						pick = m;
						args = new[] { ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null };
						break;
					}
				}
			if (pick == null) return false;
			try
			{
				object result = pick.Invoke(c, args);
				if (result is IEnumerator e) StartCoroutine((MonoBehaviour)c, e, name);
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException); }
			return true;
		}

		static MethodInfo[] Methods(Type t, string name)
		{
			if (methodCache.TryGetValue((t, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				foreach (MethodInfo m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			return methodCache[(t, name)] = list.ToArray();
		}

		static void LogException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// SendMessage: every MonoBehaviour of an active object that has the method gets it.
		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed && Call(c, name, value, hasValue)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines ----

		internal static IEnumerator CallForRoutine(MonoBehaviour mb, string name, object value)
		{
			foreach (MethodInfo m in Methods(mb.GetType(), name))
				if (typeof(IEnumerator).IsAssignableFrom(m.ReturnType) && m.GetParameters().Length == (value == null ? 0 : 1))
					return (IEnumerator)m.Invoke(mb, value == null ? new object[0] : new[] { value });
			Debug.LogError("Coroutine '" + name + "' couldn't be started!");
			return null;
		}

		// Runs the routine at once up to its first yield; the rest runs in the frames.
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = mb, routine = routine, methodName = methodName };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines) if (which(co)) co.done = true;
		}

		// yield null (or anything else): next frame; WaitForSeconds: when that much game time has passed;
		// an IEnumerator: runs nested at once; a Coroutine: when it has finished.
		static void Step(Coroutine co)
		{
			co.steppedFrame = Time.frames;
			co.waitFor = null;
			co.resumeAt = 0;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); co.done = true; break; }
				if (co.done) break;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (yielded is WaitForSeconds w) co.resumeAt = Now + w.seconds;
				else if (yielded is Coroutine other) co.waitFor = other;
				break;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed) { co.done = true; continue; }
				if (co.steppedFrame == Time.frames) continue;
				if (co.waitFor != null && !co.waitFor.done) continue;
				if (Now < co.resumeAt - Eps) continue;
				Step(co);
				// those waiting on a coroutine that has just finished go on in the same frame
				foreach (Coroutine w in coroutines.ToArray())
					if (co.done && w.waitFor == co && !w.done && w.steppedFrame != Time.frames) Step(w);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = mb, method = name, due = Now + time, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e)) continue;
				if (e.owner.destroyed) { invokes.Remove(e); continue; }
				if (e.due > Now + Eps) continue;
				if (e.repeat > 0) e.due += e.repeat; else invokes.Remove(e);
				if (!Call(e.owner, e.method))
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
			}
		}

		// ---- Destroy ----

		internal static void ScheduleDestroy(Object o, float t)
		{
			if (!(o is null)) destroys.Add(new PendingDestroy { obj = o, due = Now + t });
		}

		static void RunDestroys()
		{
			foreach (PendingDestroy d in destroys.ToArray())
				if (d.due <= Now + Eps) { destroys.Remove(d); DestroyNow(d.obj); }
		}

		// OnDisable, then OnDestroy (for those that had Awake); the object leaves the scene and compares equal to null.
		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g)
			{
				List<GameObject> tree = Subtree(g);
				foreach (GameObject x in tree) foreach (Component c in x.components.ToArray()) Disable(c);
				foreach (GameObject x in tree) foreach (Component c in x.components.ToArray()) if (c.awoken) Call(c, "OnDestroy");
				Transform p = g.transform.parent;
				if (p is null) roots.Remove(g); else p.children.Remove(g.transform);
				foreach (GameObject x in tree) MarkDestroyed(x);
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				Disable(c);
				if (c.awoken) Call(c, "OnDestroy");
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		// ---- Instantiate ----

		// Deep copy of the object tree: new objects and new component instances with their fields copied; fields
		// (also inside arrays and Lists) that point at an object or component of the copied tree point at the copies.
		// Arrays and Lists are copied; delegates are not kept; other reference fields are shared, as assets are.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null) return original.ShallowCopy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			if (position.HasValue) { copy.transform.localPosition = position.Value; copy.transform.localRotation = rotation.Value; }
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform)) Remap(c, map);
			roots.Add(copy);
			if (copy.activeInHierarchy) ActiveChanged(copy, true);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name, parent, true);
			g.isAsset = false;
			g.tag = source.tag;
			g.layer = source.layer;
			g.isActive = source.isActive;
			g.wired = source.wired;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			map[source] = g;
			map[source.transform] = g.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)c.ShallowCopy();
				copy.go = g;
				copy.awoken = copy.started = copy.enableSent = false;
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform ch in source.transform.children) CopyTree(ch.gameObject, g.transform, map);
			return g;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o)
					{
						if (map.TryGetValue(o, out Object n)) f.SetValue(c, n);
					}
					else if (v is Array a)
					{
						Array b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++)
							if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object n)) b.SetValue(n, i);
						f.SetValue(c, b);
					}
					else if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						IList l = (IList)Activator.CreateInstance(v.GetType(), v);
						for (int i = 0; i < l.Count; i++)
							if (l[i] is Object e && map.TryGetValue(e, out Object n)) l[i] = n;
						f.SetValue(c, l);
					}
					else if (v is Delegate) f.SetValue(c, null);
				}
		}

		// ---- frames ----

		// One frame: Time.time += 0.02; Start for new components, FixedUpdate, (Rigidbody motion), Update, coroutines
		// whose wait is over, Invoke timers that are due, LateUpdate, pending Destroys, then a pending level load.
		public static void Frame()
		{
			Time.frames++;
			List<Component> all = new List<Component>();
			foreach (GameObject g in AllInScene())
				foreach (Component c in g.components) if (c is MonoBehaviour) all.Add(c);

			foreach (Component c in all) if (Ready(c) && !c.started) { c.started = true; Call(c, "Start"); }
			foreach (Component c in all) if (Ready(c) && c.started) Call(c, "FixedUpdate");
			foreach (GameObject g in AllInScene())
				foreach (Component c in g.components)
					if (c is Rigidbody rb && !rb.isKinematic && g.activeInHierarchy)
						g.transform.position += rb.velocity * Time.deltaTime;
			foreach (Component c in all) if (Ready(c) && c.started) Call(c, "Update");
			RunCoroutines();
			RunInvokes();
			foreach (Component c in all) if (Ready(c) && c.started) Call(c, "LateUpdate");
			RunDestroys();
			foreach (string l in pendingLevels.ToArray()) { pendingLevels.Remove(l); LoadLevelNow(l); }
		}

		public static void Run(float seconds)
		{
			int frameCount = (int)Math.Round(seconds / Time.Step);
			for (int i = 0; i < frameCount; i++) Frame();
		}

		// OnApplicationPause(true), then OnApplicationQuit on the components of active objects; then PlayerPrefs.Save().
		public static void Quit()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject g in AllInScene())
				if (g.activeInHierarchy) foreach (Component c in g.components) if (c is MonoBehaviour) all.Add(c);
			foreach (Component c in all) if (!c.destroyed) Call(c, "OnApplicationPause", true, true);
			foreach (Component c in all) if (!c.destroyed) Call(c, "OnApplicationQuit");
			PlayerPrefs.Save();
			HasQuit = true;
		}
	}
}
