// Stand-in for the Unity player (and the editor's Play button, Inspector and context menu): loads
// the levels that the game's start registers and carries out the player's commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityPlayer
{
	public static class Player
	{
		static bool registered;

		/// <summary>A fresh world with the first level of the build, or the level named.</summary>
		public static void Start(string level = null)
		{
			if (!registered)
			{
				Levels.Register();
				registered = true;
			}
			Engine.Reset();
			if (level == null)
				Engine.LoadLevel(0);
			else
				Engine.LoadLevel(level);
		}

		/// <summary>Carries out one command; what it shows goes to standard output.</summary>
		public static void Run(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return;
			string arg = words.Length > 1 ? words[1] : null, rest = words.Length > 2 ? words[2] : null;
			string lastName = line.Trim().Substring(words[0].Length).Trim();
			switch (words[0])
			{
			case "wait": Engine.Wait(Number(arg)); break;
			case "frames": Engine.Frames((int)Number(arg)); break;
			case "click":
				GameObject target = Object(lastName);
				if (Hidden(target) || !UICamera.Click(target))
					Console.WriteLine("click " + lastName + ": not sent");
				Engine.Frame();
				break;
			case "tap": Engine.Tap(Number(arg), Number(rest)); break;
			case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); break;
			case "type":
				Object(arg).GetComponent<UIInput>().value = rest ?? "";
				Engine.Frame();
				break;
			case "drag":
				UIDraggableCamera drag = Object(arg).GetComponent<UIDraggableCamera>();
				drag.Press(true);
				drag.Drag(new Vector2(0, Number(rest)));
				Engine.Frame();
				drag.Press(false);
				break;
			case "gui": Engine.PressGui(line.Trim().Substring(4)); break;
			case "menu":
				if (!Engine.ContextMenu(Object(arg), rest))
					Console.WriteLine("menu " + arg + ": no item " + rest);
				break;
			case "orient":
				Engine.Orient((DeviceOrientation)Enum.Parse(typeof(DeviceOrientation), arg, true));
				Engine.Frame();
				break;
			case "pause": Engine.PauseApp(true); break;
			case "resume":
				Engine.PauseApp(false);
				Engine.Frame();
				break;
			case "set": Set(line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries)); break;
			case "show": Show(); break;
			case "inspect": Inspect(Object(lastName)); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}

		static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

		static GameObject Object(string name)
		{
			GameObject go = Engine.Find(name);
			if (go == null)
				throw new ArgumentException("no object named " + name);
			return go;
		}

		public static string PathOf(GameObject go)
		{
			return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
		}

		// A finger can't touch, and an eye can't see, what is scaled to nothing.
		static bool Hidden(GameObject go) { return go.transform.lossyScale.x == 0 || go.transform.lossyScale.y == 0; }

		// set NAME FIELD VALUE: as the Inspector sets a component's public string, int, float or bool field.
		static void Set(string[] words)
		{
			GameObject go = Object(words[1]);
			foreach (Component c in go.GetComponents<Component>())
			{
				FieldInfo f = c.GetType().GetField(words[2], BindingFlags.Instance | BindingFlags.Public);
				// Only public string, int, float and bool fields can be set. Unity's Inspector
				// also edits enums, vectors, object references and private fields marked
				// SerializeField.
				if (f != null && (f.FieldType == typeof(string) || f.FieldType == typeof(int) || f.FieldType == typeof(float) || f.FieldType == typeof(bool)))
				{
					f.SetValue(c, Convert.ChangeType(words.Length > 3 ? words[3] : "", f.FieldType, CultureInfo.InvariantCulture));
					return;
				}
			}
			Console.WriteLine("set " + words[1] + ": no field " + words[2]);
		}

		static void Show()
		{
			Console.WriteLine("level: " + Application.loadedLevelName);
			Console.WriteLine("screen: " + Screen.orientation);
			foreach (GameObject go in Engine.Objects.Where(g => g.activeInHierarchy && !Hidden(g)))
			{
				string path = PathOf(go);
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && label.enabled)
					Console.WriteLine("label " + path + ": " + label.text);
				UISprite sprite = go.GetComponent<UISprite>();
				if (sprite != null)
					Console.WriteLine("sprite " + path + ": " + sprite.spriteName);
				UISlider slider = go.GetComponent<UISlider>();
				if (slider != null)
					Console.WriteLine("slider " + path + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
				UIButton button = go.GetComponent<UIButton>();
				if (button != null)
					Console.WriteLine("button " + path + (button.isEnabled ? "" : " (disabled)"));
				foreach (AudioSource source in go.GetComponents<AudioSource>().Where(a => a.isPlaying))
					Console.WriteLine("sound " + path + ": " + source.clip.name + (source.loop ? " (loop)" : ""));
			}
			foreach (string drawn in GUI.Drawn)
				Console.WriteLine("gui " + drawn);
		}

		static void Inspect(GameObject go)
		{
			Console.WriteLine(PathOf(go) + " at " + go.transform.position + (go.activeSelf ? "" : " (inactive)")
				+ (go.activeInHierarchy || !go.activeSelf ? "" : " (parent inactive)") + " tag " + go.tag + " layer " + go.layer);
			foreach (Component c in go.GetComponents<Component>())
			{
				Console.WriteLine("  " + c.GetType().Name);
				// Only public instance fields are listed. Unity's Inspector also shows private
				// fields marked SerializeField and hides public ones marked NonSerialized or
				// HideInInspector.
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					Console.WriteLine("    " + f.Name + " = " + Describe(f.GetValue(c)));
			}
			foreach (Transform child in go.transform)
				Console.WriteLine("  child " + child.name + " at " + child.position);
		}

		static string Describe(object value)
		{
			if (value is UnityEngine.Object)
				return (UnityEngine.Object)value == null ? "null" : ((UnityEngine.Object)value).name;
			if (value is Array)
				return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Describe)) + "]";
			return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
