// Stand-in for the engine's player loop, plus the small driver that the start uses (not an engine API):
// register a scene builder by name, load a scene, queue input for the next frame, run frames of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {

	public static class Engine {
		internal class Invocation { internal MonoBehaviour owner; internal string method; internal float time, repeat; }

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Component> registered = new List<Component>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Touch> nextTouches = new List<Touch>();
		internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		internal static bool building, atEndOfFrame;
		internal static string levelToLoad;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static bool Quit;
		public static int Errors;

		public static void RegisterScene (string name, Action build) { scenes[name] = build; }

		// A prefab: kept out of the scene, so it has no lifecycle, is never found and survives loads.
		public static GameObject MakePrefab (GameObject go) { RemoveRoot(go); return go; }

		/// <summary>
		/// Each touch lasts one frame here and is only ever in the Began phase; on a device, a
		/// touch stays across frames and moves through Moved or Stationary to Ended.
		/// </summary>
		public static void Touch (float x, float y) { nextTouches.Add(new Touch { fingerId = nextTouches.Count, position = new Vector2(x, y), phase = TouchPhase.Began }); }
		public static void Key (KeyCode key) { nextKeys.Add(key); }

		public static void LoadScene (string name) {
			foreach (GameObject g in roots.ToArray()) if (!g.keep) DestroyNow(g);
			List<GameObject> kept = new List<GameObject>(roots);
			building = true;
			try { scenes[name](); } finally { building = false; }
			foreach (GameObject g in roots.ToArray()) if (!kept.Contains(g) && g.activeInHierarchy) Activate(g);
		}

		public static void Run (float seconds) { for (int i = 0; i < Mathf.RoundToInt(seconds * 60) && !Quit; i++) Step(); }

		/// <summary>
		/// Every frame here is exactly 1/60 s of unscaled time, whereas the engine's frame time
		/// follows the real clock.
		/// </summary>
		public static void Step () {
			Time.frameCount++;
			Time.unscaledDeltaTime = 1 / 60f;
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Input.touches = nextTouches.ToArray();
			Input.keys = new HashSet<KeyCode>(nextKeys);
			nextTouches.Clear();
			nextKeys.Clear();

			foreach (MonoBehaviour b in Live())
				if (!b.started && Runs(b)) { b.started = true; Call(b, "Start", null); }
			// FixedUpdate and the physics step run exactly once per frame here while time runs;
			// the engine runs them zero or more times a frame as its fixed-step clock catches up.
			if (Time.timeScale > 0) {
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Live()) if (b.started && Runs(b)) Call(b, "FixedUpdate", null);
				Physics2D.Step();
				Time.deltaTime = Time.timeScale / 60f;
			}
			foreach (MonoBehaviour b in Live()) if (b.started && Runs(b)) Call(b, "Update", null);

			foreach (Invocation i in invokes.ToArray())
				if (i.time <= Time.time && invokes.Remove(i) && i.owner) {
					if (i.repeat > 0) { i.time += i.repeat; invokes.Add(i); }
					Call(i.owner, i.method, null);
				}
			Resume(false);
			atEndOfFrame = true;
			Resume(true);
			atEndOfFrame = false;

			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
			Input.touches = new Touch[0];
			Input.keys.Clear();
			if (levelToLoad != null) { string level = levelToLoad; levelToLoad = null; LoadScene(level); }
		}

		// A script that an earlier one disabled or removed in the same phase is skipped.
		static bool Runs (MonoBehaviour b) { return !b.destroyed && b.isEnabled && b.host.activeInHierarchy; }

		// The enabled behaviours on active scene objects, in hierarchy order.
		static List<MonoBehaviour> Live () {
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			foreach (GameObject g in All(true))
				foreach (Component c in g.components) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.isEnabled && !b.destroyed) l.Add(b);
				}
			return l;
		}

		internal static IEnumerable<GameObject> All (bool activeOnly) {
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject g in roots) Collect(g, activeOnly, l);
			return l;
		}
		static void Collect (GameObject g, bool activeOnly, List<GameObject> l) {
			if (g.destroyed || activeOnly && !g.selfActive) return;
			l.Add(g);
			foreach (Transform c in g.transform.children) Collect(c.gameObject, activeOnly, l);
		}

		internal static void AddRoot (GameObject g) { if (!g.sceneRoot) { g.sceneRoot = true; roots.Add(g); } }
		internal static void RemoveRoot (GameObject g) { if (g.sceneRoot) { g.sceneRoot = false; roots.Remove(g); } }
		internal static void Register (Component c) { registered.Add(c); }

		// Awake the first time, then OnEnable, for each object of the tree that is active in the hierarchy.
		internal static void Activate (GameObject root) {
			List<GameObject> l = new List<GameObject>();
			Collect(root, true, l);
			foreach (GameObject g in l)
				if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) if (g.activeInHierarchy) Wake(c);
		}
		internal static void Wake (Component c) {
			Behaviour b = c as Behaviour;
			if (!c.awoken) { c.awoken = true; Call(c, "Awake", null); }
			if (b != null && b.isEnabled && !b.destroyed && b.host.activeInHierarchy) Call(c, "OnEnable", null);
		}
		internal static void Deactivate (GameObject root) {
			List<GameObject> l = new List<GameObject>();
			Collect(root, true, l);
			foreach (GameObject g in l)
				foreach (Component c in g.components.ToArray()) {
					foreach (Coroutine r in routines) if (r.owner == c) r.done = true;
					Behaviour b = c as Behaviour;
					if (b != null && b.isEnabled && c.awoken) Call(c, "OnDisable", null);
				}
		}

		static void DestroyNow (Object o) {
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component comp = o as Component;
			if (g != null) {
				if (g.activeInHierarchy) Deactivate(g);
				if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform); else RemoveRoot(g);
				MarkDestroyed(g);
			} else if (comp != null) {
				Behaviour b = comp as Behaviour;
				if (b != null && b.isEnabled && b.awoken && b.host.activeInHierarchy) Call(b, "OnDisable", null);
				comp.destroyed = true;
				comp.host.components.Remove(comp);
			} else o.destroyed = true;
		}
		static void MarkDestroyed (GameObject g) {
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform t in g.transform.children) MarkDestroyed(t.gameObject);
		}

		// Methods by name on the type and its bases, private ones too.
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		internal static MethodInfo[] Method (Type type, string name) {
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found)) {
				List<MethodInfo> l = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !l.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) l.Add(m);
				methods[key] = found = l.ToArray();
			}
			return found;
		}

		// Calls every method of that name; an exception is printed like the engine's console error and play goes on.
		internal static bool Call (Component c, string name, object arg) {
			MethodInfo[] found = Method(c.GetType(), name);
			foreach (MethodInfo m in found) {
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) continue;
				try { m.Invoke(c, ps.Length == 0 ? null : new object[] { arg }); }
				catch (TargetInvocationException e) { LogException(e.InnerException); }
			}
			return found.Length > 0;
		}

		internal static void LogException (Exception e) {
			Errors++;
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static Coroutine StartRoutine (MonoBehaviour owner, IEnumerator routine, string name) {
			if (!owner.host.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
			routines.Add(c);
			Advance(c);
			return c;
		}
		static void Advance (Coroutine c) {
			try {
				if (!c.routine.MoveNext()) { c.done = true; return; }
			} catch (Exception e) { c.done = true; LogException(e); return; }
			object y = c.routine.Current;
			c.waitFor = y;
			c.frame = Time.frameCount + 1;
			c.atEndOfFrame = y is WaitForEndOfFrame;
			if (c.atEndOfFrame && !atEndOfFrame) c.frame = Time.frameCount;
			if (y is WaitForSeconds) c.time = Time.time + ((WaitForSeconds)y).seconds;
		}
		static void Resume (bool endOfFrame) {
			foreach (Coroutine c in routines.ToArray()) {
				if (c.done || !c.owner) { routines.Remove(c); continue; }
				if (c.atEndOfFrame != endOfFrame || Time.frameCount < c.frame) continue;
				Coroutine child = c.waitFor as Coroutine;
				if (c.waitFor is WaitForSeconds && Time.time < c.time || child != null && !child.done) continue;
				Advance(c);
			}
		}

		// Instantiate: copies the hierarchy, its components and their serialized fields, and points every reference
		// to an object inside the copy at its copy (fields, arrays, lists, plain classes such as EventDelegate).
		internal static GameObject Instantiate (GameObject original, Vector3? position, Quaternion? rotation) {
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(original, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			clone.name = original.name + "(Clone)";
			clone.transform.lp = position ?? original.transform.position;
			clone.transform.lr = rotation ?? original.transform.rotation;
			AddRoot(clone);
			if (!building && clone.activeInHierarchy) Activate(clone);
			return clone;
		}
		static GameObject CloneTree (GameObject src, Dictionary<object, object> map) {
			GameObject dst = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, selfActive = src.selfActive };
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.lp = src.transform.lp;
			dst.transform.lr = src.transform.lr;
			dst.transform.ls = src.transform.ls;
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour) ((Behaviour)copy).isEnabled = ((Behaviour)c).isEnabled;
				dst.Attach(copy);
				Register(copy);
				map[c] = copy;
			}
			foreach (Transform t in src.transform.children) {
				if (t.destroyed) continue;
				GameObject child = CloneTree(t.gameObject, map);
				child.transform.parentT = dst.transform;
				dst.transform.children.Add(child.transform);
			}
			return dst;
		}
		static void CopyFields (object src, object dst, Dictionary<object, object> map) {
			for (Type t = src.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic && !f.IsNotSerialized || f.IsDefined(typeof(SerializeField), false))
						f.SetValue(dst, MapValue(f.GetValue(src), map));
		}
		static object MapValue (object v, Dictionary<object, object> map) {
			// A delegate field is copied here as the same reference; the engine does not serialize
			// delegates, so its clone would keep the field's initial value instead.
			if (v == null || v is string || v is Delegate || v.GetType().IsValueType) return v;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Array a = v as Array;
			if (a != null) {
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null) {
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in list) copy.Add(MapValue(o, map));
				return copy;
			}
			// Any other class is copied field by field here even without [Serializable], which the
			// engine requires before it copies such an object.
			object plain = RuntimeHelpers.GetUninitializedObject(v.GetType());
			CopyFields(v, plain, map);
			return plain;
		}
	}
}
