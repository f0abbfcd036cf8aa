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
			switch (words[0])
			{
			case "wait": Engine.Wait(Number(arg)); break;
			case "frames": Engine.Frames((int)Number(arg)); break;
			case "click":
				if (!UICamera.Click(Object(arg)))
					Console.WriteLine("click " + arg + ": not sent");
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
			case "show": Show(); break;
			case "inspect": Inspect(Object(arg)); break;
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

		static void Show()
		{
			Console.WriteLine("level: " + Application.loadedLevelName);
			foreach (GameObject go in Engine.Objects.Where(g => g.activeInHierarchy))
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
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					Console.WriteLine("    " + f.Name + " = " + Describe(f.GetValue(c)));
			}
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
