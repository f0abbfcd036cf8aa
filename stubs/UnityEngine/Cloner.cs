// Stand-in for Unity's Instantiate: clones a whole hierarchy, each component a new instance whose
// serialized fields (public or [SerializeField]; every field of the engine's own components) are
// copied, with references to objects inside the clone pointed at the clone, and arrays and lists copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneTree(source, map, pairs);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position ?? source.transform.position;
			clone.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
			foreach (KeyValuePair<Component, Component> p in pairs)
				CopyFields(p.Key, p.Value, map);
			Engine.Awaken(clone);
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(source.name);
			go.active = source.active;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map, pairs);
				childCopy.transform.parentTransform = go.transform;
				go.transform.children.Add(childCopy.transform);
			}
			return go;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
						continue;
					object value;
					if (TryCopy(f.GetValue(source), f.FieldType, map, out value))
						f.SetValue(target, value);
				}
			}
		}

		static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, out object copy)
		{
			copy = value;
			if (value == null || type.IsPrimitive || type.IsEnum || type.IsValueType || value is string)
				return true;
			// A Material held in a field becomes a new Material of its own in the clone, whereas
			// Unity's Instantiate leaves references to assets outside the cloned hierarchy,
			// materials included, pointing at the same asset.
			if (value is Material)
			{
				copy = new Material((Material)value);
				return true;
			}
			if (value is Object)
			{
				Object mapped;
				if (map.TryGetValue((Object)value, out mapped))
					copy = mapped;
				return true;
			}
			if (value is Array)
			{
				Array array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++)
				{
					object element;
					if (TryCopy(array.GetValue(i), type.GetElementType(), map, out element))
						array.SetValue(element, i);
				}
				copy = array;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					object element;
					TryCopy(item, type.GetGenericArguments()[0], map, out element);
					list.Add(element);
				}
				copy = list;
				return true;
			}
			if (type.GetCustomAttribute<SerializableAttribute>() != null && !(value is Delegate))
			{
				copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return true;
			}
			return false;
		}
	}
}
