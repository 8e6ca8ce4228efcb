// Stand-in for Unity 4's UnityEngine host side: Time, Input, Screen, Application, PlayerPrefs, Resources, GUI and
// Debug as the scripts call them, and Engine, which does the player's part: a fixed-step frame loop over one scene
// (physics, Start, Update, due Invokes, LateUpdate, OnGUI, then what was destroyed goes) and a reset for the next
// level. The host sets Input, Screen, the platform, PlayerPrefs and the acceleration, and reads GUI.drawn,
// AudioSource.played and Application.loadedLevel. Nothing is drawn or heard.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		// Set by the host: keysUp and GUI.click last one frame, the rest until the host changes them.
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static readonly HashSet<int> buttonsHeld = new HashSet<int>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly List<Touch> touches = new List<Touch>();

		public static Vector3 mousePosition { get; set; }
		public static int touchCount => touches.Count;

		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static bool GetMouseButton(int button) => buttonsHeld.Contains(button);
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class iPhoneInput
	{
		public static Vector3 acceleration { get; set; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
	}

	public enum RuntimePlatform
	{
		WindowsEditor,
		Android,
		IPhonePlayer
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; }
		public static int loadedLevel { get; internal set; }

		// No scene files exist here: the index is kept and the current scene is cleared.
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Engine.Clear();
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static string GetString(string key) => values.TryGetValue(key, out string v) ? v : "";
		public static void SetString(string key, string value) => values[key] = value;
		internal static void Clear() => values.Clear();
	}

	public static class Resources
	{
		// A texture is an image file of that name in the Resources folder beside the program.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
			if (file == null || !typeof(Texture).IsAssignableFrom(systemTypeInstance))
				return null;
			return new Texture { name = path, height = BinaryPrimitives.ReadInt32BigEndian(File.ReadAllBytes(file).AsSpan(20)) };
		}
	}

	public static class GUI
	{
		public static readonly List<(Rect position, Texture image)> drawn = new List<(Rect, Texture)>();
		public static Vector2? click;

		public static GUISkin skin { get; set; }
		public static Color color { get; set; } = new Color(1, 1, 1, 1);

		public static bool Button(Rect position, string text) => click.HasValue && position.Contains(click.Value);
		public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image));
	}

	public static class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Engine
	{
		public const float step = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
		static double clock;

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
				Frame();
		}

		public static void Reset()
		{
			Clear();
			clock = 0;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.keysUp.Clear();
			Input.buttonsHeld.Clear();
			Input.axes.Clear();
			Input.touches.Clear();
			Input.mousePosition = iPhoneInput.acceleration = Vector3.zero;
			Screen.width = 800;
			Screen.height = 480;
			Application.platform = RuntimePlatform.WindowsEditor;
			Application.loadedLevel = 0;
			PlayerPrefs.Clear();
			GUI.drawn.Clear();
			GUI.click = null;
			GUI.skin = null;
			GUI.color = new Color(1, 1, 1, 1);
			AudioSource.played.Clear();
			Physics.ignored.Clear();
			Random.source = new System.Random(0);
		}

		internal static void Clear()
		{
			foreach (GameObject o in objects.ToList())
				Remove(o);
			invokes.Clear();
			destroys.Clear();
			Physics.touching.Clear();
		}

		static void Frame()
		{
			Time.deltaTime = step * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			Physics.Step(Time.deltaTime);
			List<MonoBehaviour> scene = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in scene)
				Begin(b);
			foreach (MonoBehaviour b in scene)
				if (Begin(b))
					Send(b, "Update");
			foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
				if (Runs(i.target))
				{
					invokes.Remove(i);
					Send(i.target, i.method);
				}
				else if (i.target.destroyed)
					invokes.Remove(i);
			foreach (MonoBehaviour b in scene.Where(Runs))
				Send(b, "LateUpdate");
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in scene.Where(Runs))
				Send(b, "OnGUI");
			foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
			{
				destroys.Remove(d);
				Remove(d.target);
			}
			Input.keysUp.Clear();
			GUI.click = null;
		}

		static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject && b.gameObject.active;

		// Start, once, before a behaviour's first Update.
		static bool Begin(MonoBehaviour b)
		{
			if (Runs(b) && !b.started)
			{
				b.started = true;
				Send(b, "Start");
			}
			return Runs(b);
		}

		static void Remove(Object o)
		{
			o.destroyed = true;
			if (o is GameObject go)
			{
				objects.Remove(go);
				go.components.ForEach(c => c.destroyed = true);
			}
			else if (o is Component c)
				c.gameObject.components.Remove(c);
		}

		// Collision and trigger messages reach every behaviour of an active object, enabled or not, as in Unity.
		internal static void SendAll(GameObject target, string message, object argument)
		{
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
				if (b && target.active)
					Send(b, message, argument);
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static void Send(MonoBehaviour target, string message, params object[] args)
		{
			var key = (target.GetType(), message, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
			try
			{
				method?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
