// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Advertisements): the members the game's scripts call, and Engine, the host side with the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static void Destroy(Object o)
		{
			// Marks the object dead at once, so it tests false immediately; Unity destroys it only
			// after the current frame's updates.
			o.destroyed = true;
			if (o is GameObject g)
			{
				g.components.ForEach(c => c.destroyed = true);
			}
		}

		public static void DontDestroyOnLoad(Object o)
		{
			((o as Component)?.gameObject ?? (GameObject)o).kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.Where(g => g && g.activeSelf).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		public int layer;
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool kept;
		public readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public void SetActive(bool value)
		{
			// Only sets the flag; unlike Unity, no OnEnable or OnDisable is called.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Unlike Unity, which calls Awake inside AddComponent, Awake here waits for the next
			// Engine.Frame.
			T c = new T { gameObject = this, name = name };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public GUITexture guiTexture => GetComponent<GUITexture>();

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 forward = new Vector3(0f, 0f, 1f);

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			if (d.magnitude > 0f)
			{
				forward = d.normalized;
			}
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			position = point + Rotate(position - point, axis.normalized, angle * (float)Math.PI / 180f);
			forward = Rotate(forward, axis.normalized, angle * (float)Math.PI / 180f);
		}

		static Vector3 Rotate(Vector3 v, Vector3 k, float a)
		{
			float dot = k.x * v.x + k.y * v.y + k.z * v.z;
			Vector3 cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
			return v * (float)Math.Cos(a) + cross * (float)Math.Sin(a) + k * (dot * (1f - (float)Math.Cos(a)));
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
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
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

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// A zero vector gives NaN components here, while Unity returns a zero vector when the
		/// magnitude is very small.
		/// </summary>
		public Vector3 normalized => this * (1f / magnitude);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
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
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Canvas : Behaviour
	{
	}

	public class Sprite : Object
	{
	}

	public class Texture2D : Object
	{
	}

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
	}

	public class RenderTexture : Object
	{
		public RenderTexture source;
		public Material material;
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			// Plays nothing and only records the clip in Engine.lastClip, whereas Unity creates a
			// temporary object with an audio source at the position.
			Engine.lastClip = clip;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Animator : Behaviour
	{
		public readonly SortedDictionary<string, bool> values = new SortedDictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			values[name] = value;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
	}

	public enum ScreenOrientation { Landscape }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 x 720, unlike Unity, which reports the actual screen size.
		/// </summary>
		public static readonly int width = 1280, height = 720;
		public static ScreenOrientation orientation;
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		public static readonly RuntimePlatform platform = RuntimePlatform.Android;
		public static readonly bool isEditor = false;
		public static int loadedLevel;

		public static bool isLoadingLevel => Engine.pending >= 0;

		public static void LoadLevel(int index)
		{
			Engine.pending = index;
		}

		public static void LoadLevel(string name)
		{
			int index = Engine.scenes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			}
			else
			{
				Engine.pending = index;
			}
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return Engine.key == key;
		}

		public static bool GetKeyDown(string name)
		{
			return Enum.TryParse(name, true, out KeyCode key) && Engine.key == key && Engine.keyBefore != key;
		}
	}

	public static class PlayerPrefs
	{
		public static int GetInt(string key)
		{
			return Engine.prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
		}

		public static void SetInt(string key, int value)
		{
			Engine.prefs[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Engine.prefs[key] = value;
		}

		/// <summary>
		/// Does nothing: prefs live only in memory in Engine.prefs and Engine.Reset clears them,
		/// whereas Unity writes them to disk.
		/// </summary>
		public static void Save()
		{
		}
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new()
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			return Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0 ? new T { name = path } : null;
		}
	}

	public static class Graphics
	{
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
		{
			// Draws nothing; it only links dest to its source and material so the effect chain can
			// be read back, where Unity renders source through the material into dest.
			dest.source = source;
			dest.material = mat;
		}
	}

	public class GUIStyle
	{
	}

	public class GUISkin : Object
	{
	}

	public static class GUI
	{
		public static GUISkin skin;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();

		static Vector2 offset => groups.Count > 0 ? groups.Peek() : new Vector2();

		public static void BeginGroup(Rect position)
		{
			groups.Push(new Vector2(offset.x + position.x, offset.y + position.y));
		}

		public static void EndGroup()
		{
			groups.Pop();
		}

		public static void Box(Rect position, string text)
		{
			Button(position, text);
		}

		public static bool Button(Rect position, string text)
		{
			// Returns true only in a frame run by Engine.Click with the same label, not on a real
			// mouse click; Box records its control through here too.
			Engine.controls.Add((text, new Rect(offset.x + position.x, offset.y + position.y, position.width, position.height)));
			return text == Engine.clicked;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	// The host side, not Unity API: build settings, the frame loop, and what the player feeds it.
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();
		public static readonly List<(string label, Rect rect)> controls = new List<(string, Rect)>();
		public static int pending = -1;
		public static bool quit;
		public static AudioClip lastClip;
		public static RenderTexture lastFrame;
		public static string clicked;
		public static KeyCode? key, keyBefore;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
			public int frame;
		}

		public static void Reset()
		{
			objects.ForEach(Object.Destroy);
			objects.Clear();
			routines.Clear();
			prefs.Clear();
			controls.Clear();
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			pending = -1;
			quit = false;
			lastClip = null;
			lastFrame = null;
		}

		public static void Frame()
		{
			frame++;
			// Each frame advances a fixed 0.02 s scaled by timeScale, unlike Unity's measured
			// frame time.
			Time.deltaTime = frameTime * Time.timeScale;
			if (pending >= 0)
			{
				objects.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
				objects.RemoveAll(g => g.destroyed);
				int index = pending;
				pending = -1;
				scenes[index].build();
				Application.loadedLevel = index;
			}
			foreach (MonoBehaviour b in Running())
			{
				if (!b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			}
			foreach (MonoBehaviour b in Running())
			{
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Running())
			{
				if (b.started)
				{
					Call(b, "Update");
				}
			}
			foreach (Routine r in routines.ToArray())
			{
				if (!Runs(r.owner))
				{
					routines.Remove(r);
				}
				else if (r.frame != frame && (r.wait -= Time.deltaTime) <= 0.0001f)
				{
					Advance(r);
				}
			}
			controls.Clear();
			foreach (MonoBehaviour b in Running())
			{
				Call(b, "OnGUI");
			}
			RenderTexture screen = new RenderTexture { name = "screen" };
			foreach (MonoBehaviour b in Running())
			{
				// Unity calls OnRenderImage only on components of cameras; here every running
				// behaviour that declares it is chained, in object order.
				if (Method(b.GetType(), "OnRenderImage") != null)
				{
					RenderTexture dest = new RenderTexture();
					Call(b, "OnRenderImage", screen, dest);
					screen = dest;
				}
			}
			lastFrame = screen;
			objects.RemoveAll(g => g.destroyed);
			keyBefore = key;
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / frameTime); n > 0 && !quit; n--)
			{
				Frame();
			}
		}

		public static void Key(KeyCode held)
		{
			key = held;
			Frame();
			key = null;
		}

		public static void Click(string label)
		{
			clicked = label;
			Frame();
			clicked = null;
		}

		public static void Collide(GameObject a, GameObject b)
		{
			Send(a, "OnCollisionEnter", new Collision { gameObject = b });
			Send(b, "OnCollisionEnter", new Collision { gameObject = a });
		}

		public static void Trigger(GameObject a, GameObject b)
		{
			Send(a, "OnTriggerEnter", b.GetComponent<Collider>());
			Send(b, "OnTriggerEnter", a.GetComponent<Collider>());
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Advance(new Routine { owner = owner, body = body, frame = frame });
		}

		static void Advance(Routine r)
		{
			routines.Remove(r);
			try
			{
				if (r.body.MoveNext())
				{
					r.wait = (r.body.Current as WaitForSeconds)?.seconds ?? 0f;
					routines.Add(r);
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
		}

		static bool Runs(MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeSelf;
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			foreach (GameObject g in objects.ToArray())
			{
				foreach (Component c in g.components.ToArray())
				{
					if (c is MonoBehaviour b && Runs(b))
					{
						yield return b;
					}
				}
			}
		}

		static void Send(GameObject target, string message, object arg)
		{
			foreach (MonoBehaviour b in Running().Where(b => b.gameObject == target))
			{
				Call(b, message, arg);
			}
		}

		static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			return m;
		}

		static void Call(MonoBehaviour b, string message, params object[] args)
		{
			try
			{
				Method(b.GetType(), message)?.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string appId, bool testMode)
		{
		}

		public static bool isReady()
		{
			// Always false, and Initialize does nothing, so no video ad is ever ready; in Unity
			// Ads isReady becomes true once an ad has loaded.
			return false;
		}

		public static void Show()
		{
			Debug.Log("Advertisement.Show: a video ad");
		}
	}
}
