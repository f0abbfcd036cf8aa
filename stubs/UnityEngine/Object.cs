// Stand-in for the Unity engine's object model: Object (with Unity's null rule, Instantiate, Destroy,
// DontDestroyOnLoad), GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";
		static int lastId;
		[NonSerialized] readonly int id = ++lastId;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
				Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.keep = true;
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool active = true, keep;
		[NonSerialized] string tagName = "Untagged";
		[NonSerialized] Transform trans;
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			trans.gameObject = this;
			components.Add(trans);
			Engine.all.Add(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public string tag
		{
			get { return tagName; }
			set
			{
				if (value != "Untagged" && !Engine.tags.Contains(value))
					throw new UnityException("Tag: " + value + " is not defined.");
				tagName = value;
			}
		}
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !destroyed && active && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			// Turning an object off only clears the flag, with no OnDisable call; turning it on
			// passes the object to Engine.Awaken.
			active = value;
			if (value)
				Engine.Awaken(this);
		}
		public bool CompareTag(string tag) { return tagName == tag; }

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return c as T;
			return null;
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}
		public T[] GetComponents<T>() where T : class { return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => c as T).ToArray(); }
		public T[] GetComponentsInChildren<T>() where T : class { return trans.GetComponentsInChildren<T>(); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
				Engine.Awaken(this);
			return c;
		}
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy)
				return;
			// The options argument is ignored, so a message that no component receives fails
			// silently, unlike Unity, which logs an error under RequireReceiver.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.Call(c, methodName, value);
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.all.ToArray())
				if (go.activeInHierarchy && go.transform.Matches(name))
					return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.all.FindAll(go => go.tagName == tag && go.activeInHierarchy).ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}
		static void Collect<T>(Transform t, List<T> found) where T : class
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			foreach (Component c in t.gameObject.components)
				if (c is T && !c.destroyed)
					found.Add(c as T);
			foreach (Transform child in t.children.ToArray())
				Collect(child, found);
		}
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
		public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
	}

	public class Behaviour : Component
	{
		[NonSerialized] internal bool awoken, started;
		/// <summary>
		/// A plain field, so changing it calls no OnEnable or OnDisable, unlike Unity's property.
		/// </summary>
		public bool enabled = true;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate : YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool stopped, done, waitFixed;
		internal float resumeAt;
		internal int resumeFrame;
		internal Coroutine waitFor;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, null), methodName);
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in Engine.coroutines)
				if (co.owner == this && co.methodName == methodName)
					co.stopped = true;
		}
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time }); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 lossyScale { get { return parentTransform == null ? ls : Vector3.Scale(parentTransform.lossyScale, ls); } }
		public Vector3 position
		{
			get { return parentTransform == null ? lp : parentTransform.TransformPoint(lp); }
			set { lp = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? lr : parentTransform.rotation * lr; }
			set { lr = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return Vector3.Scale(Inverse(lossyScale), Quaternion.Inverse(rotation) * (p - position)); }
		static Vector3 Inverse(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 wp = position, scale = lossyScale;
				Quaternion wr = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = wp;
				rotation = wr;
				ls = value == null ? scale : Vector3.Scale(scale, Inverse(value.lossyScale));
				if (gameObject.activeInHierarchy)
					Engine.Awaken(gameObject);
			}
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		// Whether this object is named `name`, or ends the path `name` ("Parent/Child").
		internal bool Matches(string name)
		{
			string[] parts = name.Split('/');
			Transform t = this;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parentTransform)
				if (t == null || t.name != parts[i])
					return false;
			return !name.StartsWith("/") || t == null;
		}
	}
}
