// Stand-in for the Unity engine, not the engine itself: the members that the scripts in src/ call, and the
// frame loop (Engine) that the start in example/ drives in Unity's place. Nothing is drawn, and there is no
// physics: velocities and gravity are kept as values, and collisions come from the start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// copies the GameObject with its children and components, at the original's position, with no parent
		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here; a component throws InvalidCastException,
			// unlike Unity, which copies its GameObject and returns the copied component.
			var source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var copy = source.copy(map, null);
			// Only public fields are carried over, with arrays copied one level deep and other
			// objects shared; Unity also copies private serialized fields and gives the copy its
			// own lists.
			foreach (var pair in map)
				foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					field.SetValue(pair.Value, mapped(field.GetValue(pair.Key), map));
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			return copy;
		}

		static object mapped(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out var copy))
				return copy;
			if (value is Array a)
			{
				var b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++)
					b.SetValue(mapped(b.GetValue(i), map), i);
				return b;
			}
			return value;
		}

		// takes effect at the end of the frame
		public static void Destroy(Object obj)
		{
			// Anything but a GameObject is ignored, unlike Unity, which removes a component passed
			// here.
			if (obj is GameObject g)
				Engine.doomed.Add(g);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).kept = true;
		}

		// a destroyed Object equals null
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		// joins the running scene
		public GameObject(string name)
		{
			this.name = name;
			add(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public bool active
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
			set { activeSelf = value; }
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// itself and its descendants, leaving out inactive ones
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			collect(found);
			return found.ToArray();
		}

		void collect<T>(List<T> found)
		{
			if (!active)
				return;
			found.AddRange(components.OfType<T>());
			foreach (var child in transform.children)
				child.gameObject.collect(found);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)add(typeof(T));
		}

		Component add(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.owner = this;
			components.Add(component);
			return component;
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message that no script takes is dropped silently, while Unity by default logs an
			// error.
			if (active)
				foreach (var script in components.OfType<MonoBehaviour>().ToArray())
					script.call(methodName, value);
		}

		internal GameObject copy(Dictionary<Object, Object> map, Transform parent)
		{
			var g = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			map[this] = g;
			map[transform] = g.transform;
			foreach (var component in components.Skip(1))
				map[component] = g.add(component.GetType());
			g.transform.up = parent;
			parent?.children.Add(g.transform);
			foreach (var child in transform.children)
				child.gameObject.copy(map, g.transform);
			return g;
		}

		internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;

		internal void kill()
		{
			foreach (var child in transform.children.ToArray())
				child.gameObject.kill();
			transform.parent?.children.Remove(transform);
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public bool active
		{
			get { return owner.active; }
			set { owner.active = value; }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// runs to the first yield; what waits resumes on a later frame
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.coroutines.Add((this, routine, Engine.frame));
		}

		// an exception is printed and the game goes on, as in Unity
		internal void call(string methodName, object value = null)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try
			{
				method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion localRotation;
		internal Transform up;
		internal readonly List<Transform> children = new List<Transform>();

		// the parents' positions added up
		public Vector3 position
		{
			get
			{
				// Parents' rotation and scale are left out, unlike Unity.
				var p = localPosition;
				for (var t = up; t != null; t = t.up)
				{
					p.x += t.localPosition.x;
					p.y += t.localPosition.y;
					p.z += t.localPosition.z;
				}
				return p;
			}
		}

		// keeps the world position
		public Transform parent
		{
			get { return up; }
			set
			{
				var p = position;
				up?.children.Remove(this);
				up = value;
				value?.children.Add(this);
				var q = value == null ? new Vector3() : value.position;
				localPosition = new Vector3(p.x - q.x, p.y - q.y, p.z - q.z);
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Quaternion
	{
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
	}

	public class BoxCollider2D : Component
	{
		public bool isTrigger;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Sprite : Object
	{
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}

	public class Camera : Behaviour
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class WaitForSeconds
	{
		/// <summary>
		/// The time is ignored, so a routine waiting here resumes on the next frame, while Unity
		/// waits the given seconds.
		/// </summary>
		public WaitForSeconds(float seconds)
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// max left out
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
	}

	public enum KeyCode
	{
		Escape,
		Mouse0
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	// no touches here; keys are pressed by the start for one frame
	public static class Input
	{
		public static Vector3 mousePosition;
		public static int touchCount => 0;

		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keys.Contains(key);
		}

		// as in Unity, asking for a touch past touchCount throws
		public static Touch GetTouch(int index)
		{
			if (index >= touchCount)
				throw new ArgumentException("Index out of bounds.");
			return new Touch();
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android
	}

	public static class Application
	{
		// a test may set Android; a new run sets it back
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName;

		// at the end of the frame the scene's objects go and the start builds the named scene
		public static void LoadLevel(string name)
		{
			Engine.level = name;
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.quit = true;
		}

		// no browser here
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public enum TouchScreenKeyboardType
	{
		Default
	}

	// the start sets text and done when the user has typed
	public class TouchScreenKeyboard
	{
		public string text;
		public bool done;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
		{
			return Engine.keyboard = new TouchScreenKeyboard { text = text };
		}
	}

	// held in memory; Save writes them to a file in the working directory that the next run reads back
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.json";
		public static readonly Dictionary<string, object> all = File.Exists(file)
			? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file))
			: new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			return all.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return all.TryGetValue(key, out var value) && !(value is string) ? Convert.ToInt32(value) : 0;
		}

		public static string GetString(string key)
		{
			return all.TryGetValue(key, out var value) && value is string s ? s : string.Empty;
		}

		public static void SetInt(string key, int value)
		{
			all[key] = value;
		}

		public static void SetString(string key, string value)
		{
			all[key] = value;
		}

		public static void DeleteAll()
		{
			all.Clear();
		}

		public static void Save()
		{
			File.WriteAllText(file, JsonConvert.SerializeObject(all));
		}
	}

	// the engine's own loop, driven by the start
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Action<string> build;
		public static TouchScreenKeyboard keyboard;
		public static bool quit;
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<(MonoBehaviour script, IEnumerator routine, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
		internal static string level;
		internal static int frame;

		// Start of what is waiting, events, Start of what they made, Update, coroutines, a level load and destroys;
		// keys are up again after it
		public static void Frame(Action events = null)
		{
			startAll();
			events?.Invoke();
			startAll();
			foreach (var script in scripts())
				if (script.started && running(script))
					script.call("Update");
			foreach (var c in coroutines.ToArray())
				if (c.frame < frame)
				{
					coroutines.Remove(c);
					if (running(c.script) && c.routine.MoveNext())
						coroutines.Add((c.script, c.routine, frame));
				}
			if (level != null)
			{
				foreach (var g in objects.ToArray())
					if (!g.destroyed && !g.root.kept)
						g.root.kill();
				Application.loadedLevelName = level;
				level = null;
				build(Application.loadedLevelName);
				startAll();
			}
			foreach (var g in doomed.ToArray())
				if (!g.destroyed)
					g.kill();
			doomed.Clear();
			keys.Clear();
			frame++;
		}

		// again until none is left, so that what is switched on or made during a Start starts in the same frame
		static void startAll()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (var script in scripts())
					if (!script.started && running(script))
					{
						script.started = true;
						script.call("Start");
						any = true;
					}
			}
		}

		static MonoBehaviour[] scripts()
		{
			return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		static bool running(MonoBehaviour script)
		{
			return !script.destroyed && script.enabled && script.gameObject.active;
		}

		// a new run: every object goes, those kept through loads too
		public static void Reset()
		{
			foreach (var g in objects.ToArray())
				g.kill();
			doomed.Clear();
			coroutines.Clear();
			keys.Clear();
			keyboard = null;
			level = null;
			quit = false;
			Application.platform = RuntimePlatform.LinuxPlayer;
		}
	}
}

// initMaiGame.cs names this namespace
namespace UnityEngine.SocialPlatforms
{
	class placeholder
	{
	}
}
