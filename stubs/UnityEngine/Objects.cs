// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour (coroutines, Invoke, messages).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Imitates Unity's object model in-process. Destroyed objects compare equal to null, and each
	/// GameObject holds a component list that starts with its Transform. Creation, destruction,
	/// activation, messages, coroutines and Invoke calls are handed to a static Engine that queues
	/// and runs them.
	/// </summary>
	public class Object {
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in the engine.
		static bool Dead (Object o) { return (object)o == null || o.destroyed; }
		public static bool operator == (Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !Dead(o); }
		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return base.GetHashCode(); }
		public override string ToString () { return name; }

		/// <summary>
		/// Casts the original to GameObject, so passing a Component throws InvalidCastException
		/// here; Unity instead clones that component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate (Object original) { return Engine.Instantiate((GameObject)original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate((GameObject)original, position, rotation); }
		public static void Destroy (Object obj) { Destroy(obj, 0); }
		public static void Destroy (Object obj, float t) { if (obj) Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DontDestroyOnLoad (Object obj) {
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keep = true;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool selfActive = true, keep, sceneRoot;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject (string name) : this(name, true) { }
		internal GameObject (string name, bool inScene) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (inScene) Engine.AddRoot(this);
		}

		public GameObject gameObject { get { return this; } }
		internal void Attach (Component c) { c.host = this; components.Add(c); }

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy {
			get {
				Transform p = transform.parentT;
				return selfActive && (p == null ? sceneRoot : p.gameObject.activeInHierarchy);
			}
		}

		public void SetActive (bool value) {
			if (selfActive == value) return;
			bool was = activeInHierarchy;
			if (was && !value) Engine.Deactivate(this);
			selfActive = value;
			if (!was && activeInHierarchy) Engine.Activate(this);
		}

		public bool CompareTag (string t) { return tag == t; }

		public T GetComponent<T> () where T : class {
			foreach (Component c in components) if (!c.destroyed && c is T) return c as T;
			return null;
		}
		public T[] GetComponents<T> () where T : class {
			List<T> l = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T) l.Add(c as T);
			return l.ToArray();
		}
		public T GetComponentInChildren<T> () where T : class {
			T c = GetComponent<T>();
			for (int i = 0; c == null && i < transform.childCount; i++) {
				GameObject child = transform.GetChild(i).gameObject;
				if (child.selfActive) c = child.GetComponentInChildren<T>();
			}
			return c;
		}
		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			Attach(c);
			Engine.Register(c);
			if (!Engine.building && activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public void SendMessage (string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string method, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component c in components.ToArray())
				if (!c.destroyed) received |= Engine.Call(c, method, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// Scene objects only, never prefabs; a "a/b" name is a path.
		public static GameObject Find (string name) {
			string[] path = name.Split('/');
			foreach (GameObject g in Engine.All(true)) {
				Transform t = g.transform;
				int i = path.Length - 1;
				while (i >= 0 && t != null && t.name == path[i]) { t = t.parentT; i--; }
				if (i < 0) return g;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag (string tag) {
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			foreach (GameObject g in Engine.All(true)) if (g.tag == tag) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject g in Engine.All(true)) if (g.tag == tag) l.Add(g);
			return l.ToArray();
		}
	}

	public class Component : Object {
		internal GameObject host;
		internal bool awoken, started;
		public GameObject gameObject { get { return host; } }
		public Transform transform { get { return host.transform; } }
		public override string name { get { return host.name; } set { host.name = value; } }
		public string tag { get { return host.tag; } set { host.tag = value; } }
		public bool CompareTag (string t) { return host.tag == t; }
		public T GetComponent<T> () where T : class { return host.GetComponent<T>(); }
		public T[] GetComponents<T> () where T : class { return host.GetComponents<T>(); }
		public T GetComponentInChildren<T> () where T : class { return host.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T> () where T : class {
			T c = null;
			for (Transform t = transform; c == null && t != null; t = t.parentT) c = t.gameObject.GetComponent<T>();
			return c;
		}
		public void SendMessage (string method) { host.SendMessage(method); }
		public void SendMessage (string method, object value) { host.SendMessage(method, value); }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Behaviour : Component {
		[SerializeField] internal bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (!host.activeInHierarchy || Engine.building) return;
				if (value) Engine.Wake(this); else Engine.Call(this, "OnDisable", null);
			}
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal bool done, atEndOfFrame;
		internal object waitFor;
		internal int frame;
		internal float time;
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine (string methodName) {
			return Engine.StartRoutine(this, (IEnumerator)Engine.Method(GetType(), methodName)[0].Invoke(this, null), methodName);
		}
		public void StopCoroutine (string methodName) {
			foreach (Coroutine c in Engine.routines) if (c.owner == this && c.methodName == methodName) c.done = true;
		}
		public void Invoke (string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, time = Time.time + time, repeat = repeatRate }); }
		public void CancelInvoke (string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public static void print (object message) { Debug.Log(message); }
	}
}
