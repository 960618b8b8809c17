// Stand-in for the Unity engine (UnityEngine), which these machines lack: only the members the
// game's scripts use, plus Host, the player loop that the example drives. Nothing is rendered;
// the GUI and the gizmos record what they would draw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Texture : Object {}

	public class Texture2D : Texture {}

	public enum Space { World, Self }

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})"); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float half = angle * (float)Math.PI / 360f, length = axis.magnitude, s = length > 0 ? (float)Math.Sin(half) / length : 0;
			return new Quaternion { x = axis.x * s, y = axis.y * s, z = axis.z * s, w = (float)Math.Cos(half) };
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion {
				x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z };
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
		public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})"); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
	}

	/// <summary>Holds only the rotation that GUIUtility.RotateAroundPivot adds.</summary>
	public struct Matrix4x4
	{
		internal float angle;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>Creates the script's null public GUIStyle fields, as Unity's serializer does.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			foreach (var field in typeof(T).GetFields())
				if (field.FieldType == typeof(GUIStyle) && field.GetValue(component) == null)
					field.SetValue(component, new GUIStyle());
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			var found = components.Where(type.IsInstanceOfType).ToList();
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf)
					found.AddRange(child.gameObject.GetComponentsInChildren(type));
			return found.ToArray();
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeSelf;
			activeSelf = value;
			// Only switching an object on is handled, and only that object's own components get
			// OnEnable. Unity also calls OnDisable when an object is switched off, and it reaches
			// the children that become active in the hierarchy.
			if (value && !wasActive)
				foreach (Component component in components.ToArray())
					Host.Call(component, "OnEnable");
		}

		/// <summary>Finds an active object by name, or by a "Root/Child" path of names.</summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			return Host.objects.Find(o => o.activeInHierarchy && o.Matches(names, names.Length - 1));
		}

		bool Matches(string[] names, int i)
		{
			return name == names[i] && (i == 0 || transform.parent != null && transform.parent.gameObject.Matches(names, i - 1));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

		public Component GetComponent(string type)
		{
			return gameObject.components.Find(c => c.GetType().Name == type);
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// This is a plain world position. Setting parent, or moving a parent, leaves the children
		/// where they are. In Unity, a child's position follows its parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion turn = Quaternion.AngleAxis(eulers.y, Vector3.up) * Quaternion.AngleAxis(eulers.x, Vector3.right) * Quaternion.AngleAxis(eulers.z, Vector3.forward);
			rotation = relativeTo == Space.World ? turn * rotation : rotation * turn;
		}

		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			double yaw = Math.Atan2(d.x, d.z), pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
			rotation = Quaternion.AngleAxis((float)(yaw * 180 / Math.PI), Vector3.up) * Quaternion.AngleAxis((float)(pitch * 180 / Math.PI), Vector3.right);
		}
	}

	/// <summary>Moves its object by velocity times the scaled step; no gravity or collisions.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class AudioSource : Component
	{
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true once it is set, and no sound plays. In Unity it turns false when
		/// the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			var coroutine = new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine);
			Host.coroutines.Add(coroutine);
			Host.Resume(coroutine);
		}

		public void StartCoroutine(string methodName)
		{
			// GetMethod finds only public methods. Unity also starts a private coroutine method
			// given by name.
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName).Invoke(this, null));
		}

		public void StopAllCoroutines()
		{
			Host.coroutines.RemoveAll(c => c.Key == this);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
	}

	/// <summary>One thing the GUI or the gizmos drew in the last frame, in screen coordinates.</summary>
	public class Drawing
	{
		public string kind, what;
		public Rect rect;
		public float angle;
		public override string ToString() { return kind + (kind == "sphere" ? "" : " " + rect) + " " + what + (angle != 0 ? FormattableString.Invariant($" turned {angle:0.##}") : ""); }
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix;
		internal static Vector2 offset;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();

		public static void BeginGroup(Rect position)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup() { offset = groups.Pop(); }

		static Rect Draw(string kind, Rect position, string what)
		{
			var onScreen = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			Host.drawn.Add(new Drawing { kind = kind, rect = onScreen, what = what, angle = matrix.angle });
			return onScreen;
		}

		static bool Clicked(Rect onScreen) { return Input.click.HasValue && onScreen.Contains(Input.click.Value); }

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image != null)
				Draw("texture", position, image.name);
		}

		public static void Label(Rect position, string text, GUIStyle style) { Draw("label", position, text); }

		public static void Box(Rect position, string text, GUIStyle style) { Draw("box", position, style.normal.background?.name); }

		/// <summary>
		/// The text is ignored and the record names the style's normal background, whereas Unity
		/// draws the text. A click inside the rect during this frame counts as a press, whereas
		/// Unity answers on mouse release.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Clicked(Draw("button", position, style.normal.background?.name));
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			return Clicked(Draw("toggle", position, style.normal.background?.name)) != value;
		}
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Only the angle is added and the pivot is ignored. Unity turns GUI.matrix about that
		/// point.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.matrix.angle += angle; }
	}

	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius)
		{
			Host.drawn.Add(new Drawing { kind = "sphere", what = center + " radius " + radius });
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1280 by 720. Unity's Screen.width and Screen.height report the
		/// real window.
		/// </summary>
		public const int width = 1280, height = 720;
	}

	/// <summary>What the host feeds in for the next frame: touches, a key pressed, a mouse click.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static KeyCode? keyDown;
		public static Vector2? click;

		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
	}

	public static class Time
	{
		public static float time;
		public static float timeScale = 1;
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	public static class Application
	{
		public static void LoadLevel(int index)
		{
			Host.Log("load level " + index);
			Host.levelToLoad = index;
		}

		/// <summary>Unity writes the player prefs when the player quits.</summary>
		public static void Quit()
		{
			Host.Log("quit");
			Host.quitting = true;
			PlayerPrefs.Save();
		}

		public static void OpenURL(string url) { Host.Log("open url " + url); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		/// <summary>Reads the prefs that Save wrote to this file; a null or missing file gives empty prefs.</summary>
		public static void Load(string path)
		{
			file = path;
			values = path != null && File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var value) && int.TryParse(value, out var number) ? number : defaultValue; }
		public static string GetString(string key) { return values.TryGetValue(key, out var value) ? value : ""; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(); }
		public static void SetString(string key, string value) { values[key] = value; }

		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Resources
	{
		/// <summary>A Texture2D of that name when Resources/NAME.png ships next to the build, else null.</summary>
		public static Object Load(string path)
		{
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log(message.ToString()); }
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	/// <summary>Hands a request for the score server's host to its stand-in in this process; any other host is unreachable.</summary>
	public class WWW
	{
		public string text, error;

		/// <summary>
		/// The answer is there as soon as the constructor returns. Unity's WWW loads in the
		/// background until isDone. The last path segment of the URL names the server method.
		/// </summary>
		public WWW(string url, WWWForm form)
		{
			var uri = new Uri(url);
			if (uri.Host == ScoreServer.HostName)
				text = ScoreServer.Answer(uri.Segments.Last(), form.fields);
			else
				error = "Cannot resolve destination host: " + uri.Host;
		}
	}

	public struct NetworkPlayer
	{
		public string ipAddress;
	}

	public static class Network
	{
		/// <summary>This machine's first non-loopback IPv4 address, or "0.0.0.0" when it has none.</summary>
		public static NetworkPlayer player
		{
			get
			{
				var addresses = from nic in NetworkInterface.GetAllNetworkInterfaces()
					from unicast in nic.GetIPProperties().UnicastAddresses
					where unicast.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(unicast.Address)
					select unicast.Address.ToString();
				return new NetworkPlayer { ipAddress = addresses.FirstOrDefault() ?? "0.0.0.0" };
			}
		}
	}

	/// <summary>
	/// The player loop at a fixed 1/60 s: physics, Start, Update, coroutines, LateUpdate, OnGUI and
	/// OnDrawGizmos. An exception in a script is logged and the frame goes on.
	/// </summary>
	public static class Host
	{
		public const float Step = 1f / 60;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<Drawing> drawn = new List<Drawing>();
		public static readonly List<string> events = new List<string>();
		public static bool quitting;
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static int levelToLoad = -1;
		static Action<int> buildScene;

		/// <summary>Starts afresh with the prefs in this file (none when null) and builds scene 0.</summary>
		public static void Start(string prefsFile, Action<int> build)
		{
			objects.Clear();
			coroutines.Clear();
			drawn.Clear();
			events.Clear();
			quitting = false;
			levelToLoad = -1;
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Input.touches = new Touch[0];
			PlayerPrefs.Load(prefsFile);
			ScoreServer.Reset();
			buildScene = build;
			build(0);
		}

		public static void Log(string line) { events.Add(line); }

		internal static void Call(Component component, string method)
		{
			// Only public methods are found. Unity also calls private Start, Update and the other
			// messages.
			var script = component.GetType().GetMethod(method, Type.EmptyTypes);
			try { script?.Invoke(component, null); }
			catch (System.Reflection.TargetInvocationException e) { Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
		}

		internal static void Resume(KeyValuePair<MonoBehaviour, IEnumerator> coroutine)
		{
			try
			{
				if (!coroutine.Value.MoveNext())
					coroutines.Remove(coroutine);
			}
			catch (Exception e)
			{
				Log(e.GetType().Name + ": " + e.Message);
				coroutines.Remove(coroutine);
			}
		}

		static List<MonoBehaviour> Scripts()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour script in Scripts())
				if (script.gameObject.activeInHierarchy)
					Call(script, method);
		}

		public static void Frame()
		{
			float step = Step * Time.timeScale;
			Time.time += step;
			foreach (var body in objects.Where(o => o.activeInHierarchy).Select(o => o.rigidbody).Where(b => b != null))
				body.transform.position += body.velocity * step;
			foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
			{
				script.started = true;
				Call(script, "Start");
			}
			Each("Update");
			foreach (var coroutine in coroutines.ToArray())
			{
				if (!coroutine.Key.gameObject.activeInHierarchy)
					coroutines.Remove(coroutine);
				else if (coroutines.Contains(coroutine) && !(coroutine.Value.Current is WaitForSeconds wait && Time.time < wait.until))
					Resume(coroutine);
			}
			Each("LateUpdate");
			drawn.Clear();
			foreach (MonoBehaviour script in Scripts())
			{
				GUI.matrix = new Matrix4x4();
				GUI.offset = new Vector2();
				if (script.gameObject.activeInHierarchy)
					Call(script, "OnGUI");
			}
			// Unity calls OnDrawGizmos only in the editor. Here it runs every frame, so the gizmo
			// spheres land in drawn along with the GUI.
			Each("OnDrawGizmos");
			Input.keyDown = null;
			Input.click = null;
			Input.touches = Input.touches.Where(t => t.phase != TouchPhase.Ended).Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToArray();
			if (levelToLoad >= 0)
			{
				objects.Clear();
				coroutines.Clear();
				int level = levelToLoad;
				levelToLoad = -1;
				buildScene(level);
			}
		}
	}
}
