// Stand-in for the Unity engine (UnityEngine), which hosts the game's scripts and is not rebuilt:
// objects and components, the player loop, Debug, Application, Time, PlayerPrefs, Resources, Random.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			// Removes the object and its children at once, and takes only GameObjects; Unity
			// defers destruction to the end of the frame and can also destroy components.
			GameObject go = (GameObject)obj;
			go.transform.parent = null;
			foreach (GameObject each in go.WithChildren()) GameObject.all.Remove(each);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Finds an active object by name, or by a path of names separated by '/'.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split(new[] { '/' }, 2);
			GameObject go = all.FirstOrDefault(each => each.name == path[0] && each.activeInHierarchy);
			if (go == null || path.Length == 1) return go;
			Transform child = go.transform.Find(path[1]);
			return child != null && child.gameObject.activeInHierarchy ? child.gameObject : null;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) (c as MonoBehaviour)?.Wake();
			return c;
		}

		public void SetActive(bool value)
		{
			active = value;
			if (!activeInHierarchy) return;
			// Only Awake runs on activation here; Unity also calls OnEnable, and OnDisable on
			// deactivation, neither of which this stub calls.
			foreach (GameObject go in WithChildren().Where(each => each.activeInHierarchy).ToList())
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) b.Wake();
		}

		/// <summary>Calls the named method, with arg if it takes one, on every component of this object.</summary>
		public void SendMessage(string methodName, object arg = null)
		{
			// A missing method is skipped silently here, while Unity's SendMessage logs an error
			// by default when nothing receives it.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, arg);
		}

		internal IEnumerable<GameObject> WithChildren()
		{
			return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.WithChildren()));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.WithChildren().SelectMany(go => go.components.OfType<T>()).ToArray();
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		/// <summary>Finds a child, active or not, by name or by a path of names separated by '/'.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
	}

	public class MonoBehaviour : Component
	{
		private bool awoken, started;
		private readonly List<IEnumerator> routines = new List<IEnumerator>();

		public void StartCoroutine(IEnumerator routine)
		{
			if (Step(routine)) routines.Add(routine);
		}

		internal void Wake()
		{
			if (awoken) return;
			awoken = true;
			Call("Awake", null);
		}

		internal void Frame(int phase)
		{
			if (phase == 0 && !started) {
				started = true;
				Call("Start", null);
			} else if (phase == 1) {
				Call("Update", null);
			} else if (phase == 2) {
				foreach (IEnumerator r in routines.ToList()) {
					WWW www = r.Current as WWW;
					// Only a WWW is waited for; any other yielded value resumes on the next frame,
					// unlike Unity, where WaitForSeconds and similar objects delay the routine.
					if ((www == null || www.isDone) && !Step(r)) routines.Remove(r);
				}
			}
		}

		private static bool Step(IEnumerator routine)
		{
			try {
				return routine.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e);
				return false;
			}
		}

		/// <summary>Calls a message method as the engine does: any access, with arg if it takes one; exceptions are logged.</summary>
		internal void Call(string methodName, object arg)
		{
			MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(each => each.Name == methodName && each.GetParameters().Length <= 1);
			if (m == null) return;
			try {
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}
	}

	/// <summary>The engine's main loop, driven by the host: one call a frame.</summary>
	public static class PlayerLoop
	{
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			for (int phase = 0; phase < 3; phase++)
				foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) b.Frame(phase);
		}

		/// <summary>Sends an application event (OnApplicationPause, OnApplicationQuit) to every active object.</summary>
		public static void Send(string methodName, object arg = null)
		{
			foreach (GameObject go in GameObject.all.Where(each => each.activeInHierarchy).ToList()) go.SendMessage(methodName, arg);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("[error] " + message); }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static readonly List<string> loadedLevels = new List<string>();

		/// <summary>The folder named by PERSISTENT_DATA_PATH, else "persistent" under the working directory.</summary>
		public static string persistentDataPath {
			get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.GetFullPath("persistent"); }
		}

		public static void LoadLevelAsync(string levelName)
		{
			loadedLevels.Add(levelName);
			Console.WriteLine("[scene] " + levelName + " loaded");
		}
	}

	public static class Time
	{
		public static float time, deltaTime;
		public static float timeScale = 1;
	}

	/// <summary>String preferences kept in a JSON file under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> prefs;
		private static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
		private static Dictionary<string, string> Prefs {
			get {
				if (prefs == null) {
					prefs = System.IO.File.Exists(File)
						? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
						: new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		/// <summary>
		/// Changes stay in memory until Save is called; Unity also writes preferences when the
		/// application quits.
		/// </summary>
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static string GetString(string key) { return HasKey(key) ? Prefs[key] : ""; }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, System.Text.Json.JsonSerializer.Serialize(Prefs));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>Loads Resources/path.* beside the program as a TextAsset, or null.</summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			// Any matching file is returned as a TextAsset, unlike Unity, which returns the
			// asset's own type.
			return file == null ? null : new TextAsset { text = System.IO.File.ReadAllText(file) };
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public struct Vector3 { public float x, y, z; }
	public struct Color { public float r, g, b, a; }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
