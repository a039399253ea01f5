// Stand-in for Unity's runtime services that the scripts call: PlayerPrefs (in memory, kept in a file that
// the host names), Time, Screen, Application, scene loading, Debug, Input, Camera, audio, sprites and
// Resources (blank placeholder sprites: no art is shipped), renderers, WWW (no network: a blank texture named
// by the URL) and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string file;

		/// <summary>Host side: the file loaded at first use and written by Save (none: memory only).</summary>
		public static string FilePath { get { return file; } set { file = value; values = null; } }

		internal static void Clear(string path) { file = path; values = new Dictionary<string, object>(); }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (file != null && File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string v = string.Join("\t", p.Skip(2)).Replace("\\n", "\n");
						values[p[1]] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
							: p[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		/// <summary>Every key and value, for the host's listing.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All() { return Values.OrderBy(p => p.Key, StringComparer.Ordinal); }

		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, Values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t"
				+ Convert.ToString(p.Value, CultureInfo.InvariantCulture).Replace("\n", "\\n")));
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		public static int width { get; internal set; } = 1080;
		public static int height { get; internal set; } = 1920;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class Application
	{
		static readonly List<string> urls = new List<string>();
		/// <summary>Set by the host (default "1.0").</summary>
		public static string version { get; set; } = "1.0";
		/// <summary>
		/// A fixed value here, while Unity gives the bundle identifier from the player settings.
		/// </summary>
		public static string identifier { get { return "com.example.bubble"; } }
		public static string loadedLevelName { get { return Engine.sceneName; } }
		/// <summary>Every address opened, in order (the stand-in prints and keeps them).</summary>
		public static IReadOnlyList<string> OpenedURLs { get { return urls; } }
		public static void OpenURL(string url) { urls.Add(url); Console.WriteLine("open url: " + url); }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
		internal static void Clear() { urls.Clear(); version = "1.0"; }
	}

	/// <summary>A scene load: progress climbs to 0.9 over frames; the scene is loaded once activation is allowed.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public float progress { get; private set; }
		public bool isDone { get; private set; }
		public bool allowSceneActivation { get; set; } = true;

		internal void Tick()
		{
			if (progress < 0.9f) progress = Math.Min(0.9f, progress + 0.3f);
			else if (allowSceneActivation)
			{
				Engine.loads.Remove(this);
				Engine.LoadScene(scene);
				progress = 1f;
				isDone = true;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception ex) { Host.Errors.Add(ex); Console.Error.WriteLine("Exception: " + ex); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static bool up, down;
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// Only button 0 is ever reported, because input comes as touches, so buttons 1 and 2 are
		/// always false here, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && touches.Count > 0; }

		internal static void Set(TouchPhase phase, float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			touches.Clear();
			// Only one touch at a time: each call replaces the list and fingerId stays 0, whereas
			// Unity reports several fingers.
			touches.Add(new Touch { phase = phase, position = new Vector2(x, y) });
			down = phase == TouchPhase.Began;
			up = phase == TouchPhase.Ended;
		}

		internal static void EndFrame()
		{
			down = up = false;
			for (int i = touches.Count - 1; i >= 0; i--)
			{
				Touch t = touches[i];
				if (t.phase == TouchPhase.Ended) touches.RemoveAt(i);
				else { t.phase = TouchPhase.Stationary; touches[i] = t; }
			}
		}

		internal static void Clear() { touches.Clear(); up = down = false; mousePosition = Vector3.zero; }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Made on first use and never null, without any tag lookup. Unity's Camera.main is the
		/// enabled camera tagged MainCamera, or null when there is none.
		/// </summary>
		static Camera main_;
		/// <summary>The orthographic camera: the screen centre is 0,0 and half the screen height is 5 units.</summary>
		public static Camera main { get { return main_ ?? (main_ = new Camera()); } }
		public float orthographicSize = 5f;
		/// <summary>
		/// Ignores the camera's own position, unlike Unity. With the default 1080x1920 screen, one
		/// pixel is 5/960 units, so the pixel (1080, 1920) maps to (2.8125, 5).
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			return new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>The last clip played, by Play or PlayOneShot.</summary>
		public AudioClip lastPlayed { get; private set; }
		/// <summary>
		/// No sound is played. isPlaying stays true until Stop, while in Unity it turns false once
		/// a clip that does not loop has ended.
		/// </summary>
		public void Play() { if (clip != null) { isPlaying = true; lastPlayed = clip; } }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { if (c != null) lastPlayed = c; }
	}

	public static class AudioListener { public static float volume = 1f; }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
		}
	}

	public class GUISkin : Object { }

	public static class Resources
	{
		static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
		/// <summary>A blank placeholder sprite of that name (no art is shipped).</summary>
		public static T Load<T>(string path) where T : Object
		{
			// Only Sprite is served, and any other type gives null. Every path gives a cached
			// blank sprite, while Unity gives null for a path with no asset.
			if (typeof(T) != typeof(Sprite)) return null;
			if (!sprites.TryGetValue(path, out Sprite s))
			{
				s = Sprite.Create(new Texture2D(4, 4) { name = path }, new Rect(0, 0, 4, 4), Vector2.zero);
				sprites[path] = s;
			}
			return (T)(Object)s;
		}
	}

	public class Renderer : Component { public bool enabled = true; }

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
		/// <summary>
		/// An index past the end makes the array larger here, while Unity logs an error and sets
		/// nothing.
		/// </summary>
		public void SetPosition(int index, Vector3 position) { if (index >= points.Length) positionCount = index + 1; points[index] = position; }
		public Vector3 GetPosition(int index) { return points[index]; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class Animator : Behaviour { }

	/// <summary>There is no network here: every request ends at once with a blank texture named by its URL; nothing is fetched.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public string url { get; private set; }
		public WWW(string url) { this.url = url; }
		public bool isDone { get { return true; } }
		public string error { get { return null; } }
		public Texture2D texture { get { return new Texture2D(4, 4) { name = url }; } }
		public override bool keepWaiting { get { return false; } }
		public void Dispose() { }
	}

	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation { scene = sceneName };
			Engine.loads.Add(op);
			return op;
		}
	}
}
