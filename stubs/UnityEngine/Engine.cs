// Stand-in for the Unity player loop: the world of live objects, the levels in build order, Awake
// and Start, the per-frame order (FixedUpdate and physics at 0.02 s, Update, coroutines, Invoke,
// LateUpdate, OnGUI, destruction, level loads) and the entry points that the player and the tests
// drive (taps, keys, GUI buttons, context menus, pausing and quitting).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at; }
		class Level { public string name; public Action build; }

		internal static List<GameObject> all = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static HashSet<string> tags = new HashSet<string> { "Untagged", "MainCamera", "Player", "Respawn", "Finish", "EditorOnly", "GameController" };
		internal static string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		static List<Level> buildLevels = new List<Level>(), otherLevels = new List<Level>();
		static List<Action> posted = new List<Action>();
		static bool building;
		static string pendingLevel;
		static float fixedAccumulator;
		internal static int frameCount;

		/// <summary>Every live GameObject, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return all.FindAll(g => !g.destroyed); } }
		public static bool Quitted { get; private set; }

		public static void AddLevel(string name, Action build, bool inBuild = true)
		{
			(inBuild ? buildLevels : otherLevels).Add(new Level { name = name, build = build });
		}
		public static void DefineTags(params string[] names) { tags.UnionWith(names); }
		public static void DefineLayer(int index, string name)
		{
			if (layers.Length <= index)
				Array.Resize(ref layers, 32);
			layers[index] = name;
		}
		internal static int LevelCount { get { return buildLevels.Count; } }
		internal static string LevelName(int index) { return buildLevels[index].name; }

		/// <summary>A fresh world: no objects, time zero, the settings read again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in all.ToArray())
				go.destroyed = true;
			all.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			posted.Clear();
			pendingLevel = null;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
			PlayerPrefs.Load();
			Physics2D.Reset();
			fixedAccumulator = 0;
			frameCount = 0;
			Quitted = false;
		}

		/// <summary>Runs `action` at the start of the next frame, as a reply from afar arrives.</summary>
		public static void Post(Action action) { posted.Add(action); }

		public static void LoadLevel(int index) { LoadLevel(LevelName(index)); }
		public static void LoadLevel(string name)
		{
			int index = buildLevels.FindIndex(l => l.name == name);
			// A name missing from the build list is looked up among the other levels and loads
			// with loadedLevel -1, since FindIndex gave -1; Unity refuses to load a scene that is
			// not in the build settings and logs an error, and an unknown name here throws instead
			// of logging.
			Level level = index >= 0 ? buildLevels[index] : otherLevels.Find(l => l.name == name);
			if (level == null)
				throw new ArgumentException("Level '" + name + "' is not known");
			foreach (GameObject go in all.ToArray())
				if (!go.keep && go.transform.parent == null)
					DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Time.levelLoadTime = Time.time;
			building = true;
			try
			{
				level.build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in all.ToArray())
				Awaken(go);
			foreach (GameObject go in all.ToArray())
				Broadcast(go, "OnLevelWasLoaded", index);
		}
		internal static void RequestLevel(string name) { pendingLevel = name; }

		/// <summary>Runs frames until `seconds` of frame time (1/60 s each) have passed.</summary>
		public static void Wait(float seconds) { Frames(Mathf.RoundToInt(seconds * 60)); }
		public static void Frames(int n)
		{
			for (int i = 0; i < n && !Quitted; i++)
				Frame();
		}

		public static void Frame()
		{
			frameCount++;
			Time.Advance();
			List<Action> replies = posted;
			posted = new List<Action>();
			foreach (Action a in replies)
				a();
			StartPending();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixed = true;
				ForEachBehaviour("FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
				Time.inFixed = false;
				RunCoroutines(true);
			}
			ForEachBehaviour("Update");
			RunCoroutines(false);
			foreach (Invocation inv in invokes.FindAll(i => Time.time >= i.at))
			{
				invokes.Remove(inv);
				if (inv.owner != null)
					Call(inv.owner, inv.method, null);
			}
			ForEachBehaviour("LateUpdate");
			GUI.BeginPass();
			// OnGUI goes to each behaviour once per frame here, while Unity calls it several times
			// a frame, once for each GUI event such as layout, repaint and every input event.
			ForEachBehaviour("OnGUI");
			GUI.EndPass();
			foreach (KeyValuePair<Object, float> d in destroyQueue.FindAll(d => d.Value <= Time.time))
			{
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				LoadLevel(name);
			}
		}

		static void StartPending()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (Behaviour b in Behaviours())
					if (b.awoken && !b.started)
					{
						b.started = true;
						again = true;
						Call(b, "Start", null);
					}
			}
		}

		static List<Behaviour> Behaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in all.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour && ((Behaviour)c).enabled && !c.destroyed)
							list.Add((Behaviour)c);
			return list;
		}

		static void ForEachBehaviour(string message)
		{
			foreach (Behaviour b in Behaviours())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
					Call(b, message, null);
		}

		/// <summary>Sends a message to every live behaviour, started or not (OnApplicationPause and the like).</summary>
		static void Broadcast(string message, object arg)
		{
			foreach (GameObject go in all.ToArray())
				Broadcast(go, message, arg);
		}
		static void Broadcast(GameObject go, string message, object arg)
		{
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed)
						Call(c, message, arg);
		}

		/// <summary>Awake for the behaviours of `go` and its children that became active.</summary>
		internal static void Awaken(GameObject go)
		{
			if (building || !go.activeInHierarchy)
				return;
			// Awake alone is sent, to enabled and disabled behaviours alike as in Unity, but Unity
			// also sends OnEnable to each enabled behaviour just after its Awake, which this loop
			// does not.
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken && !b.destroyed)
				{
					b.awoken = true;
					Call(b, "Awake", null);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				Awaken(child.gameObject);
		}

		static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters().Length <= 1)
						{
							m = mi;
							break;
						}
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls the method `name` on `target` whatever its access; an exception is logged, as Unity does.</summary>
		internal static object Call(object target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null)
				return null;
			try
			{
				// A message method that returns IEnumerator only has its iterator built here, so
				// none of its body runs; Unity runs such a Start, and the other messages allowed
				// to be coroutines, as a coroutine.
				return m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = name };
			if (routine == null)
				return co;
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			co.waitFixed = false;
			co.waitFor = null;
			co.resumeAt = 0;
			co.resumeFrame = frameCount + 1;
			if (!more || co.stopped)
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			object current = co.routine.Current;
			if (current is WaitForSeconds)
				co.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
			else if (current is WaitForFixedUpdate)
				co.waitFixed = true;
			else if (current is Coroutine)
				co.waitFor = (Coroutine)current;
			if (Time.inFixed)
				co.resumeFrame = frameCount;
		}

		static void RunCoroutines(bool afterFixedStep)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done)
					continue;
				if (co.stopped || co.owner == null || !co.owner.gameObject.activeInHierarchy)
				{
					co.done = true;
					coroutines.Remove(co);
					continue;
				}
				if (afterFixedStep)
				{
					if (co.waitFixed && co.resumeFrame <= frameCount)
						Step(co);
				}
				else if (!co.waitFixed && co.resumeFrame <= frameCount && Time.time >= co.resumeAt && (co.waitFor == null || co.waitFor.done))
					Step(co);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			// Destruction sends no OnDisable or OnDestroy to the behaviours it removes, while
			// Unity sends both before an object or component goes away.
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			all.Remove(go);
		}

		/// <summary>The object named `nameOrPath` ("Parent/Child"), active or not; an active one first.</summary>
		public static GameObject Find(string nameOrPath)
		{
			return GameObject.Find(nameOrPath) ?? all.Find(g => !g.destroyed && g.transform.Matches(nameOrPath));
		}

		// The player's commands.
		public static void Tap(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mouseDown = true;
			Frame();
		}
		public static void Key(KeyCode key)
		{
			Input.keysDown.Add(key);
			Frame();
		}
		public static void Orient(DeviceOrientation orientation) { Input.deviceOrientation = orientation; }
		public static void PauseApp(bool pause)
		{
			Broadcast("OnApplicationPause", pause);
		}
		public static void PressGui(string caption)
		{
			GUI.pressed.Add(caption);
			Frame();
		}
		/// <summary>Calls the [ContextMenu(item)] method of one of the object's components, as the editor's menu does.</summary>
		public static bool ContextMenu(GameObject go, string item)
		{
			foreach (Component c in go.components.ToArray())
				foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					ContextMenu attr = m.GetCustomAttribute<ContextMenu>();
					if (attr != null && attr.menuItem == item)
					{
						Call(c, m.Name, null);
						return true;
					}
				}
			return false;
		}
		internal static void Quit()
		{
			Broadcast("OnApplicationQuit", null);
			Quitted = true;
		}
	}
}
