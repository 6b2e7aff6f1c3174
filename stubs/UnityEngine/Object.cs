// Stand-in for Unity's UnityEngine: objects, components and the scene hierarchy, with only the members that src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The copy keeps the original's name, whereas Unity's Instantiate adds "(Clone)" to
			// it.
			GameObject copy = Copy((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name);
			copy.transform.SetParent(parent, false);
			copy.activeSelf = original.activeSelf;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				Component added = copy.AddComponent(component.GetType());
				foreach (FieldInfo field in Engine.SerializedFields(component.GetType()))
				{
					object value = field.GetValue(component);
					field.SetValue(added, value is Array array ? array.Clone() : value);
				}
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}

		public static void Destroy(Object obj) { Engine.toDestroy.Add(obj); }
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; internal set; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.roots.Add(transform);
			foreach (Type type in components)
				AddComponent(type);
		}

		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// Unity calls Awake on a script added to an active object, but this stub never calls Awake
		/// anywhere.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			// Unity never leaves a serialized field of a plain serializable class null.
			foreach (FieldInfo field in Engine.SerializedFields(type))
				if (field.FieldType.IsClass && field.FieldType.IsDefined(typeof(SerializableAttribute), false) && !field.FieldType.IsArray && field.FieldType != typeof(string) && field.GetValue(component) == null)
					field.SetValue(component, Activator.CreateInstance(field.FieldType));
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf && (found = child.gameObject.GetComponentInChildren<T>()) != null)
					return found;
			return default(T);
		}

		public static GameObject Find(string name) { return Engine.Scene().FirstOrDefault(g => g.name == name); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Repeat { target = this, method = methodName, next = Engine.time + time, rate = repeatRate });
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		// Only translation is passed down the hierarchy; the scenes here neither scale nor turn a parent.
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 world = position;
			(parentTransform == null ? Engine.roots : parentTransform.children).Remove(this);
			parentTransform = parent;
			(parent == null ? Engine.roots : parent.children).Add(this);
			if (worldPositionStays)
				position = world;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent adds nothing alongside, whereas Unity adds the
		/// required component as well.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
