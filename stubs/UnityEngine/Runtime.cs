// Stand-in for the engine's runtime services: Time, Input, Screen, Camera, PlayerPrefs, Application, Debug, SystemInfo,
// Handheld, renderers, animator, audio, textures and the script attributes. Headless: nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	/// <summary>
	/// Supplies fixed or recorded values for Unity's runtime services so game code can run
	/// headless. Time and input are set from inside the assembly, the screen and camera use fixed
	/// sizes, and PlayerPrefs persist in a text file.
	/// </summary>
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		/// <summary>
		/// Fixed at 1/60 and read-only, unlike Unity, whose default is 0.02 and which can be
		/// changed.
		/// </summary>
		public static float fixedDeltaTime { get { return 1 / 60f; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}
	public enum KeyCode { None, Space, Escape, A, E, H, R, S, T }

	public static class Input {
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static bool GetKeyDown (KeyCode key) { return keys.Contains(key); }
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	// Orthographic only; the camera's own rotation and scale play no part.
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main {
			get {
				foreach (Component c in Engine.registered) {
					Camera cam = c as Camera;
					if (cam != null && !cam.destroyed && cam.isEnabled && cam.CompareTag("MainCamera") && cam.gameObject.activeInHierarchy) return cam;
				}
				return null;
			}
		}
		public Vector3 WorldToViewportPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint (Vector3 v) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
		}
		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Vector3 ScreenToWorldPoint (Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
	}

	// Kept in a plain file in the working directory, so that a later run sees them.
	public static class PlayerPrefs {
		public const string File = "playerprefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (System.IO.File.Exists(File))
						foreach (string line in System.IO.File.ReadAllLines(File)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}
		static void Set (string key, string value) {
			Values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in values) lines.Add(p.Key + "\t" + Uri.EscapeDataString(p.Value));
			// Each set rewrites the whole file at once, whereas Unity writes PlayerPrefs to disk
			// only on Save or on quitting.
			System.IO.File.WriteAllLines(File, lines);
		}
		static string Get (string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

		public static int GetInt (string key) { return GetInt(key, 0); }
		public static int GetInt (string key, int defaultValue) { int v; return int.TryParse(Get(key), out v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { Set(key, value.ToString()); }
		public static float GetFloat (string key, float defaultValue) {
			float v;
			return float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static void SetFloat (string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static string GetString (string key, string defaultValue) { return Get(key) ?? defaultValue; }
		public static void SetString (string key, string value) { Set(key, value); }
		public static void DeleteAll () { values = new Dictionary<string, string>(); System.IO.File.Delete(File); }
	}

	public static class Application {
		// At the end of the frame the scene is destroyed (but for kept objects) and built again.
		public static void LoadLevel (string name) { Engine.levelToLoad = name; }
		public static void Quit () { Engine.Quit = true; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogWarning (object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError (object message) { Engine.Errors++; Console.WriteLine("Error: " + message); }
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier { get { return "device-" + Environment.MachineName; } }
	}

	public static class Handheld {
		public static void Vibrate () { Console.WriteLine("[Device] vibrated"); }
	}

	public class Sprite : Object {
		public Bounds bounds;
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public string state;
		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void Play (string stateName, int layer, float normalizedTime) { state = stateName; }
	}

	// Only declared (Enemy_Script holds an unused field of it).
	public class Animation : Behaviour { }

	public class AudioClip : Object {
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Stays true once a clip was played, even for a clip that does not loop; in Unity it turns
		/// false when playback ends.
		/// </summary>
		public void Play () { isPlaying = clip != null; }
	}

	public enum TextureFormat { RGB24, RGBA32 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Texture2D : Object {
		public int width, height;
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		public void ReadPixels (Rect source, int destX, int destY) { }
		public void Apply () { }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }
}
