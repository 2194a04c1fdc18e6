// Stand-in for Unity's engine services: time, application, input, physics queries, PlayerPrefs,
// Resources, logging, screen and device info, and the Java bridge (there is no Java VM here).
// Nothing is rendered; what the host sets is what the game sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float frameDelta;
		internal static bool inFixedStep;
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }

		internal static void Advance(float real)
		{
			frameDelta = real * timeScale;
			time += frameDelta;
			// Real time grows by the frame step the host passes in, not by the wall clock that
			// Unity reads.
			realtimeSinceStartup += real;
			frameCount++;
		}
		internal static void Reset() { time = realtimeSinceStartup = frameDelta = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown, Hungarian = Hugarian
	}

	public static class Application
	{
		/// <summary>
		/// isEditor and platform are fixed, whatever machine runs the game.
		/// </summary>
		public static bool isEditor { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxEditor; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static string streamingAssetsPath = "StreamingAssets";
		/// <summary>Addresses the game opened, in order.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested { get; private set; }

		public static void LoadLevel(int index) { Player.RequestLoad(index); }
		public static void LoadLevel(string name) { Player.RequestLoad(name); }
		public static void OpenURL(string url) { openedURLs.Add(url); Player.Report("open " + url); }
		/// <summary>
		/// The game does not end here and no OnApplicationQuit is sent, unlike Unity, which sends
		/// OnApplicationQuit to scripts before closing the player.
		/// </summary>
		public static void Quit() { quitRequested = true; PlayerPrefs.Save(); Player.Report("quit"); }

		/// <summary>The language of the process culture, by its English name.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage l;
				return Enum.TryParse(LanguageName(CultureInfo.CurrentUICulture), out l) ? l : SystemLanguage.Unknown;
			}
		}
		internal static string LanguageName(CultureInfo c)
		{
			return c.Equals(CultureInfo.InvariantCulture) ? "English" : new CultureInfo(c.TwoLetterISOLanguageName).EnglishName;
		}
		internal static void Reset() { openedURLs.Clear(); quitRequested = false; loadedLevel = 0; loadedLevelName = null; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable sizes, whereas Unity's width and height are read-only and come
		/// from the display.
		/// </summary>
		public static int width = 800, height = 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class SystemInfo
	{
		/// <summary>
		/// This is a fixed text, not the running system as Unity reports it.
		/// </summary>
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
	}

	public static class WWW
	{
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Escape = 27, Return = 13, Space = 32,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9
	}

	/// <summary>Input as the host sets it for the coming frame; presses last one frame.</summary>
	public static class Input
	{
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static string[] joystickNames = new string[0];
		public static bool mouseDown, mouseHeld, mouseUp;
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key) || keysDown.Contains(key); }
		/// <summary>
		/// Only button 0 is modelled; every other button always reads false.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		/// <summary>
		/// An axis the host did not set reads 0, unlike Unity, which throws for an axis not set up
		/// in the input settings.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static string[] GetJoystickNames() { return joystickNames; }

		internal static void EndFrame() { touches.Clear(); keysDown.Clear(); mouseDown = mouseUp = false; }
		internal static void Reset() { EndFrame(); keysHeld.Clear(); axes.Clear(); joystickNames = new string[0]; mouseHeld = false; }
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object in the mask that the ray meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (GameObject go in Player.Objects)
			{
				Collider c = go.collider;
				if (c == null || !c.enabled || !go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
				float t; Vector3 n;
				// Each collider is tested as its bounds box, and a ray starting inside a box hits
				// it at distance 0, whereas Unity tests the true shape and ignores colliders that
				// hold the origin.
				if (Meets(ray, c.bounds, out t, out n) && t <= best)
				{
					best = t;
					hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * t, normal = n, distance = t };
				}
			}
			return hit.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hit, distance, layerMask);
		}

		static bool Meets(Ray r, Bounds b, out float t, out Vector3 normal)
		{
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] lo = { b.center.x - b.size.x / 2, b.center.y - b.size.y / 2, b.center.z - b.size.z / 2 };
			float[] hi = { b.center.x + b.size.x / 2, b.center.y + b.size.y / 2, b.center.z + b.size.z / 2 };
			float near = 0, far = float.MaxValue;
			int axis = 0;
			normal = Vector3.zero;
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-7f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > near) { near = t1; axis = i; }
				far = Math.Min(far, t2);
				if (near > far) return false;
			}
			float[] nv = new float[3];
			nv[axis] = d[axis] > 0 ? -1 : 1;
			normal = new Vector3(nv[0], nv[1], nv[2]);
			t = near;
			return true;
		}
	}

	/// <summary>Saved settings, kept in a file as on a device: one "type key value" line each.</summary>
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] p = line.Split(new[] { '\t' }, 3);
						if (p.Length < 3) continue;
						values[p[1]] = p[0] == "i" ? (object) int.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
					}
				return values;
			}
		}
		/// <summary>Forgets what is in memory, so that the file is read again.</summary>
		public static void Reload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int) v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string) v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); }
		public static IEnumerable<KeyValuePair<string, object>> All { get { return Values.OrderBy(p => p.Key, StringComparer.Ordinal).ToList(); } }

		public static void Save()
		{
			File.WriteAllLines(path, Values.Select(p => (p.Value is int ? "i" : "s") + "\t" + p.Key + "\t"
				+ Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	/// <summary>Loads assets by name from a folder: text files as TextAsset, sound files as AudioClip.</summary>
	public static class Resources
	{
		public static string path = "Resources";

		public static Object Load(string name)
		{
			if (!Directory.Exists(path)) return null;
			// Only files directly in the folder are searched, by name without extension, so a path
			// such as "a/b", which Unity's Resources.Load accepts, finds nothing.
			string file = Directory.GetFiles(path).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
			if (file == null) return null;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (ext == ".wav" || ext == ".ogg" || ext == ".mp3") return new AudioClip { name = name };
			return new TextAsset { name = name, text = File.ReadAllText(file) };
		}
	}

	/// <summary>The Java bridge with no Java VM: calls answer empty values, except java/util/Locale.</summary>
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string className;
		internal CultureInfo culture;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args)
		{
			if (culture != null && methodName == "getDisplayLanguage") return (T) (object) Application.LanguageName(culture);
			return default(T);
		}
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (className == "java/util/Locale" && methodName == "getDefault") return (T) (object) Locale(CultureInfo.CurrentUICulture);
			return default(T);
		}
		public T GetStatic<T>(string fieldName)
		{
			if (className == "java/util/Locale" && fieldName == "US") return (T) (object) Locale(new CultureInfo("en-US"));
			return default(T);
		}
		static AndroidJavaObject Locale(CultureInfo c) { return new AndroidJavaObject("java/util/Locale") { culture = c }; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public delegate void AndroidJavaRunnable();

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
		public static int DetachCurrentThread() { return 0; }
	}
}
