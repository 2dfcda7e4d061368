// Stand-in for the UnityEngine game engine, which is not rebuilt here: a plain runtime that builds the
// scenes the host registers, runs the scripts' callbacks, coroutines and immediate-mode GUI frame by
// frame, keeps PlayerPrefs for the run, and records what the device would play, open or show so that
// the host can print it. Only the members that the scripts call, and the host's side in Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = string.Empty;

		internal bool destroyed;

		/// <summary>
		/// An engine object is true while it exists, whether its GameObject is active or not.
		/// </summary>
		public static implicit operator bool(Object exists)
		{
			return exists != null && !exists.destroyed;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only GameObjects can be copied here, unlike Unity, which accepts any Object; the
			// rotation is ignored and children are not copied, whereas Unity applies the rotation
			// and copies the hierarchy.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			foreach (Component component in source.components)
			{
				if (!(component is Transform))
				{
					copy.Attach(component.Copy());
				}
			}
			Engine.Awaken(copy);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.Objects.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.later.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		internal bool on = true;

		internal bool prefab;

		public string tag = "Untagged";

		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = new Transform();
			Attach(transform);
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && on && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return on; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			on = value;
			Engine.Awaken(this);
		}

		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			foreach (GameObject child in Engine.ChildrenOf(this))
			{
				child.SetActiveRecursively(state);
			}
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public static GameObject Find(string name)
		{
			// Only an exact name is matched, whereas Unity also accepts a path with '/'.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Like the engine's scene loader, fills each public field of a plain serializable type that is
		/// still null: arrays empty, strings empty, styles new. Textures, clips and objects stay unset.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.GetValue(component) != null)
				{
					continue;
				}
				if (field.FieldType == typeof(string))
				{
					field.SetValue(component, string.Empty);
				}
				else if (field.FieldType.IsArray)
				{
					field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
				}
				else if (field.FieldType == typeof(GUIStyle))
				{
					field.SetValue(component, new GUIStyle { name = field.Name });
				}
			}
			Attach(component);
			Engine.Awaken(this);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Calls the method of that name on every script of this object, with the value when the method
		/// takes one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
			{
				Engine.Call(script, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal bool awoken;

		internal bool started;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Copy()
		{
			Component copy = (Component)MemberwiseClone();
			copy.awoken = false;
			copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine, null);
		}

		public void StartCoroutine(string methodName)
		{
			Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.routines.ForEach(r => r.done |= r.owner == this && r.name == methodName);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Vector3 eulerAngles;

		public Transform parent;

		public void Rotate(Vector3 eulers)
		{
			// Angles are added without wrapping, unlike Unity, whose eulerAngles stay within 0 to
			// 360.
			eulerAngles = eulerAngles + eulers;
		}
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public float volume = 1f;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (!AudioListener.pause)
			{
				Engine.Log.Add("sound " + (clip == null ? "none" : clip.name) + " on " + gameObject.name);
			}
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Texture : Object
	{
		public int width;

		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class GUIText : Component
	{
		public string text = string.Empty;
	}

	public class GUITexture : Component
	{
		public Texture texture;
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = string.Empty;

		public int fontSize;

		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle { name = "box" };

		public GUIStyle button = new GUIStyle { name = "button" };
	}

	/// <summary>
	/// Immediate-mode GUI: each call records what it shows; a button is pressed when this frame's click
	/// lands in it, and a click inside a window only reaches that window's buttons.
	/// </summary>
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static readonly GUISkin standard = new GUISkin();

		static GUISkin current;

		static Rect? window;

		public static GUISkin skin
		{
			get { return current ?? standard; }
			set { current = value; }
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.Show("texture", Place(position), Name(image));
		}

		public static void Box(Rect position, string text)
		{
			Engine.Show("box", Place(position), text);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			// The style is ignored and the box is recorded as if plain.
			Box(position, text);
		}

		public static bool Button(Rect position, Texture image)
		{
			return Button(position, Name(image), null);
		}

		public static bool Button(Rect position, string text)
		{
			return Button(position, text, null);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			position = Place(position);
			Engine.Show("button", position, text.Length == 0 && style != null ? "[" + style.name + "]" : text);
			return Engine.Press(position, window != null);
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Engine.Show("window", clientRect, text);
			Engine.windows.Add(clientRect);
			window = clientRect;
			try
			{
				func(id);
			}
			finally
			{
				window = null;
			}
			return clientRect;
		}

		static Rect Place(Rect position)
		{
			return window == null ? position : new Rect(position.x + window.Value.x, position.y + window.Value.y, position.width, position.height);
		}

		static string Name(Object image)
		{
			return image == null ? "none" : image.name;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		internal bool Contains(float px, float py)
		{
			return px >= x && px < x + width && py >= y && py < y + height;
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + width + ", " + height + ")";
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

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color white
		{
			get { return new Color { r = 1f, g = 1f, b = 1f, a = 1f }; }
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;

		public static int width
		{
			// The size is fixed at 1280 by 800, unlike Unity, which reports the real screen.
			get { return 1280; }
		}

		public static int height
		{
			get { return 800; }
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }

		public static float realtimeSinceStartup { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key)
		{
			// Both GetKeyUp and GetKeyDown are true in the one frame a key is delivered, whereas
			// Unity reports down and up in separate frames.
			return key == Engine.key;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == Engine.key;
		}
	}

	public static class Mathf
	{
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		public static int Range(int min, int max)
		{
			return source.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)source.NextDouble() * (max - min);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class PlayerPrefs
	{
		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Engine.Prefs.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, string.Empty);
		}

		public static string GetString(string key, string defaultValue)
		{
			return Engine.Prefs.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Engine.Prefs[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Engine.Prefs[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Engine.Prefs.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			Engine.Prefs.Clear();
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;

		public static int loadedLevel { get; internal set; } = -1;

		public static RuntimePlatform platform
		{
			// This is always LinuxPlayer, so code for other platforms never runs here.
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static void LoadLevel(string name)
		{
			Engine.pending = name;
		}

		public static void LoadLevel(int index)
		{
			Engine.pending = index >= 0 && index < Engine.order.Count ? Engine.order[index] : "#" + index;
		}

		public static void OpenURL(string url)
		{
			Engine.Log.Add("url " + url);
		}

		public static void Quit()
		{
			Engine.Log.Add("quit");
			Engine.QuitRequested = true;
		}
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread()
		{
			// Nothing is attached; this always returns 0.
			return 0;
		}
	}
}
