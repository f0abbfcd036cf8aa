// Stand-in for the rest of the Unity engine that the scripts touch: Time, Screen, Input, Application,
// PlayerPrefs (kept in a file), SystemInfo, Debug, GUI, Camera, and the parts that only keep their
// state and draw or play nothing (renderers, materials, animator, audio, textures, sprites).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public const float frameTime = 1f / 60f;
		static float frameDelta;
		internal static bool inFixed;
		internal static float levelLoadTime;
		public static float timeScale = 1;
		public static float time { get; private set; }
		/// <summary>
		/// The step is fixed at 0.02 seconds and cannot be set, while Unity lets scripts assign
		/// fixedDeltaTime.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		internal static void Advance()
		{
			// Each frame advances by exactly 1/60 second scaled by timeScale, where Unity measures
			// the real frame time; at timeScale 0.5 every frame adds about 0.00833 seconds.
			frameDelta = frameTime * timeScale;
			time += frameDelta;
		}
		internal static void Reset()
		{
			time = 0;
			frameDelta = 0;
			levelLoadTime = 0;
			timeScale = 1;
			inFixed = false;
		}
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public static class Screen
	{
		/// <summary>
		/// The size is always 1280 by 720, while Unity reports the actual screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public enum KeyCode { None, Escape = 27 }

	public static class Input
	{
		internal static bool mouseDown;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static DeviceOrientation deviceOrientation { get; internal set; }
		public static bool anyKey { get { return mouseDown || keysDown.Count > 0; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		internal static void EndFrame()
		{
			mouseDown = false;
			keysDown.Clear();
		}
		internal static void Reset()
		{
			EndFrame();
			mousePosition = Vector3.zero;
			deviceOrientation = DeviceOrientation.LandscapeLeft;
		}
	}

	public enum RuntimePlatform { Android = 11 }
	public enum SystemLanguage { ChineseSimplified, ChineseTraditional, English, Unknown }

	public class AsyncOperation : YieldInstruction { }

	public static class Application
	{
		/// <summary>
		/// Always reports Android, whatever machine runs the code; Unity reports the real platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int levelCount { get { return Engine.LevelCount; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static SystemLanguage systemLanguage
		{
			get
			{
				string culture = System.Globalization.CultureInfo.CurrentUICulture.Name;
				if (culture.StartsWith("zh"))
					return culture.Contains("Hant") || culture.EndsWith("TW") || culture.EndsWith("HK") || culture.EndsWith("MO")
						? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				return culture.StartsWith("en") || culture == "" ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void LoadLevel(int index) { Engine.RequestLevel(Engine.LevelName(index)); }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			LoadLevel(index);
			return new AsyncOperation();
		}
		public static void Quit() { Engine.Quit(); }
	}

	/// <summary>Kept in the JSON file named by PLAYERPREFS_FILE (default ~/.playerprefs.json), written at each change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
		static string File
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs.json"); }
		}
		internal static void Load()
		{
			values = System.IO.File.Exists(File)
				? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
				: new Dictionary<string, JsonElement>();
		}
		static void Set(string key, object value)
		{
			values[key] = JsonSerializer.SerializeToElement(value);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			JsonElement e;
			return values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			JsonElement e;
			return values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
		public static bool HasKey(string key) { return values.ContainsKey(key); }
	}

	public static class SystemInfo
	{
		/// <summary>DEVICE_ID, else a stable id of this machine.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Environment.GetEnvironmentVariable("DEVICE_ID");
				if (!string.IsNullOrEmpty(id))
					return id;
				string machine = System.IO.File.Exists("/etc/machine-id") ? System.IO.File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(machine));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Warnings print the same way as plain messages, with no warning mark, unlike Unity, which
		/// logs them at warning level.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public static class GUI
	{
		internal static HashSet<string> pressed = new HashSet<string>();
		static List<string> drawing = new List<string>();
		public static int depth;
		public static Color color = Color.white;
		/// <summary>What the last OnGUI pass drew: its text areas and buttons.</summary>
		public static List<string> Drawn { get; private set; } = new List<string>();
		public static void DrawTexture(Rect position, Texture image) { }
		public static string TextArea(Rect position, string text)
		{
			drawing.Add("text: " + text);
			return text;
		}
		public static bool Button(Rect position, string text)
		{
			drawing.Add("button: " + text);
			// A button reports a press only when its text was placed in pressed beforehand, and
			// each entry serves one call; Unity returns true on a real click.
			return pressed.Remove(text);
		}
		internal static void BeginPass() { drawing = new List<string>(); }
		internal static void EndPass()
		{
			Drawn = drawing;
			pressed.Clear();
		}
		internal static void Reset()
		{
			pressed.Clear();
			Drawn = new List<string>();
			color = Color.white;
			depth = 0;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;
		public float depth;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The enabled camera tagged MainCamera; of several, the one drawn last (highest depth).</summary>
		public static Camera main
		{
			get
			{
				Camera best = null;
				foreach (GameObject go in Engine.all)
				{
					Camera c = go.CompareTag("MainCamera") && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
					if (c != null && c.enabled && (best == null || c.depth > best.depth))
						best = c;
				}
				return best;
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			// Only orthographic projection is modeled, and the camera's rotation is ignored,
			// unlike Unity, which applies the camera's full projection and orientation.
			return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) * Screen.width + Screen.width / 2f,
				(p.y - c.y) / (2 * orthographicSize) * Screen.height + Screen.height / 2f, p.z - c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) / Screen.width * 2 * orthographicSize * aspect,
				c.y + (p.y - Screen.height / 2f) / Screen.height * 2 * orthographicSize, c.z + p.z);
		}
		/// <summary>
		/// The ray always points along world forward from the orthographic point, ignoring camera
		/// rotation and perspective, as Unity does not.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}

	public class AudioListener : Behaviour { }
	public class GUILayer : Behaviour { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}
		internal Material() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = { new Material() };
		public Material material { get { return mats[0]; } set { mats[0] = value; } }
		public Material[] materials { get { return mats; } set { mats = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	/// <summary>Keeps its parameters; with no controller there is no state to play.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1;
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = "" }; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		[NonSerialized] float playedAt = -1;
		public bool isPlaying { get { return playedAt >= 0 && clip != null && (loop || Time.time - playedAt < clip.length); } }
		public void Play() { playedAt = Time.time; }
		public void Stop() { playedAt = -1; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		/// <summary>
		/// The texture, rect and pivot are ignored and the sprite keeps none of them, unlike Unity,
		/// where they define the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute
	{
		public string menuItem;
		public ContextMenu(string itemName) { menuItem = itemName; }
	}
}
