// Stand-in for the engine's own player loop (part of the UnityEngine stand-in): the host registers
// scene builders, loads scenes, delivers input and runs frames; what the device played, opened or
// showed is kept in Log and Shown for the host to print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;

		public static readonly List<string> Log = new List<string>();

		public static readonly List<string> Shown = new List<string>();

		public static readonly SortedDictionary<string, object> Prefs = new SortedDictionary<string, object>();

		public static bool QuitRequested;

		internal static readonly List<string> order = new List<string>();

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		internal static readonly List<GameObject> objects = new List<GameObject>();

		internal static readonly List<Routine> routines = new List<Routine>();

		internal static readonly List<KeyValuePair<Object, float>> later = new List<KeyValuePair<Object, float>>();

		internal static readonly List<Rect> windows = new List<Rect>();

		static Rect[] lastWindows = new Rect[0];

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static bool building;

		internal static string pending;

		internal static KeyCode key;

		static float[] click;

		static float[] swipe;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public float until;
			public bool done;
		}

		/// <summary>
		/// Registers a scene builder; build indices follow the order of registration.
		/// </summary>
		public static void Register(string name, Action build)
		{
			if (!order.Contains(name))
			{
				order.Add(name);
			}
			scenes[name] = build;
		}

		/// <summary>
		/// An object that is not in the scene until Instantiate copies it.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			objects.Remove(prefab);
			prefab.prefab = true;
			return prefab;
		}

		public static IEnumerable<GameObject> Objects
		{
			get { return objects.Where(o => o.activeInHierarchy).ToArray(); }
		}

		/// <summary>
		/// Forgets the scene, the saved prefs, the clock and what was recorded, as at a new start.
		/// </summary>
		public static void Reset()
		{
			Unload();
			Prefs.Clear();
			Log.Clear();
			Shown.Clear();
			Time.time = Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
			AudioListener.pause = QuitRequested = false;
			pending = null;
		}

		static void Unload()
		{
			foreach (GameObject o in objects.ToArray())
			{
				Destroy(o);
			}
			routines.Clear();
			later.Clear();
			UISwipeDetector.live.Clear();
			lastWindows = new Rect[0];
		}

		public static void Load(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Log.Add("no scene " + name);
				return;
			}
			Unload();
			Application.loadedLevelName = name;
			Application.loadedLevel = order.IndexOf(name);
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			Log.Add("scene " + name);
			foreach (GameObject o in objects.ToArray())
			{
				Awaken(o);
			}
		}

		public static void Click(float x, float y)
		{
			click = new[] { x, y };
			Frame();
		}

		public static void Key(KeyCode code)
		{
			key = code;
			Frame();
		}

		public static void Swipe(float x1, float y1, float x2, float y2)
		{
			swipe = new[] { x1, y1, x2, y2 };
			Frame();
		}

		/// <summary>
		/// other touches obj: OnCollisionEnter and OnTriggerEnter on obj's scripts, when both have a Collider.
		/// </summary>
		public static void Touch(GameObject obj, GameObject other)
		{
			if (obj.GetComponent<Collider>() != null && other.GetComponent<Collider>() != null)
				foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>().ToArray())
				{
					Call(script, "OnCollisionEnter", new Collision { gameObject = other });
					Call(script, "OnTriggerEnter", other.GetComponent<Collider>());
				}
			Frame();
		}

		/// <summary>
		/// One frame: Start where due, Update, coroutines, LateUpdate, OnGUI; then delayed destroys and
		/// a scene load asked for during the frame.
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Step;
			MonoBehaviour[] scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour script in scripts.Where(s => !s.started))
			{
				script.started = true;
				Run(script, "Start");
			}
			if (swipe != null)
			{
				try
				{
					UISwipeDetector.Deliver(swipe[0], swipe[1], swipe[2], swipe[3]);
				}
				catch (Exception e)
				{
					Log.Add("exception in swipe: " + e.GetType().Name + ": " + e.Message);
				}
			}
			Run(scripts, "Update");
			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.done && Alive(routine.owner) && Time.time >= routine.until)
				{
					Advance(routine);
				}
			}
			routines.RemoveAll(r => r.done || !Alive(r.owner));
			Run(scripts, "LateUpdate");
			Shown.Clear();
			windows.Clear();
			Run(scripts, "OnGUI");
			lastWindows = windows.ToArray();
			foreach (KeyValuePair<Object, float> due in later.Where(d => d.Value <= Time.time).ToArray())
			{
				later.Remove(due);
				Destroy(due.Key);
			}
			click = swipe = null;
			key = KeyCode.None;
			if (pending != null)
			{
				string name = pending;
				pending = null;
				Load(name);
			}
		}

		static void Run(IEnumerable<MonoBehaviour> scripts, string message)
		{
			foreach (MonoBehaviour script in scripts)
			{
				Run(script, message);
			}
		}

		static void Run(MonoBehaviour script, string message)
		{
			if (Alive(script))
			{
				Call(script, message);
			}
		}

		static bool Alive(Component component)
		{
			return !component.destroyed && component.gameObject.activeInHierarchy;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo method;
			if (!methods.TryGetValue(type.FullName + "." + name, out method))
			{
				method = methods[type.FullName + "." + name] = type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			}
			return method;
		}

		/// <summary>
		/// Calls a script's message method, if it has one; an exception is logged and play goes on.
		/// </summary>
		internal static void Call(MonoBehaviour script, string name, object value = null)
		{
			MethodInfo method = Method(script.GetType(), name);
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (Exception e)
			{
				Report(script, name, e);
			}
		}

		static void Report(MonoBehaviour script, string name, Exception e)
		{
			e = e is TargetInvocationException ? e.InnerException : e;
			Log.Add("exception in " + script.GetType().Name + "." + name + " on " + script.gameObject.name + ": " + e.GetType().Name + ": " + e.Message);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine routine = new Routine { owner = owner, body = body, name = name };
			routines.Add(routine);
			Advance(routine);
		}

		static void Advance(Routine routine)
		{
			try
			{
				if (!routine.body.MoveNext())
				{
					routine.done = true;
				}
				else if (routine.body.Current is WaitForSeconds)
				{
					routine.until = Time.time + ((WaitForSeconds)routine.body.Current).seconds;
				}
			}
			catch (Exception e)
			{
				routine.done = true;
				Report(routine.owner, routine.name ?? "coroutine", e);
			}
		}

		/// <summary>
		/// Awake for each script of an active object not yet awoken, and of its children; not while a
		/// scene is being built, when Load wakes the whole scene once it stands.
		/// </summary>
		internal static void Awaken(GameObject obj)
		{
			if (building || obj.prefab || !obj.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToArray())
			{
				script.awoken = true;
				Call(script, "Awake");
			}
			foreach (GameObject child in ChildrenOf(obj))
			{
				Awaken(child);
			}
		}

		internal static GameObject[] ChildrenOf(GameObject obj)
		{
			return objects.Where(o => o.transform.parent == obj.transform).ToArray();
		}

		internal static void Destroy(Object obj)
		{
			if (obj is Component)
			{
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			else if (obj is GameObject)
			{
				foreach (GameObject child in ChildrenOf((GameObject)obj))
				{
					Destroy(child);
				}
				objects.Remove((GameObject)obj);
				((GameObject)obj).components.ForEach(c => c.destroyed = true);
			}
			obj.destroyed = true;
		}

		internal static void Show(string kind, Rect position, string text)
		{
			Shown.Add(kind + " " + position + " " + text);
		}

		internal static bool Press(Rect position, bool inWindow)
		{
			if (click == null || !position.Contains(click[0], click[1]) || !inWindow && lastWindows.Any(w => w.Contains(click[0], click[1])))
			{
				return false;
			}
			click = null;
			return true;
		}
	}
}
