// A stand-in for the Unity engine: its objects, components and their scene, as the game calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
	// Read by the editor's saving, which the stand-in has not.
	public enum HideFlags
	{
		None,
		DontSaveInEditor
	}

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }
		public HideFlags hideFlags;

		public override string ToString()
		{
			return name;
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)original.Clone();
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			Engine.pendingDestroy.Add(obj);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.Find<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Find<T>().ToArray();
		}

		internal virtual Object Clone()
		{
			return (Object)MemberwiseClone();
		}

		internal virtual void Destroyed()
		{
			destroyed = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			Engine.pendingAwake.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		// Copies the hierarchy with its components' serialized fields; references inside it point at the copies.
		internal override Object Clone()
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(this, null, copies);
			copy.name = name + "(Clone)";
			List<Component> components = new List<Component>();
			foreach(KeyValuePair<Object, Object> pair in copies)
			{
				if(pair.Value is Component component)
				{
					CopyFields(pair.Key, component, copies);
					components.Add(component);
				}
			}
			Engine.Awake(components);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name);
			copy.transform.Attach(parent);
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach(Component component in original.components.Where(c => !(c is Transform)))
				copies[component] = copy.AddComponent(component.GetType());
			foreach(Transform child in original.transform)
				Copy(child.gameObject, copy.transform, copies);
			return copy;
		}

		static void CopyFields(Object original, Object copy, Dictionary<Object, Object> copies)
		{
			for(Type type = original.GetType(); type != typeof(Object); type = type.BaseType)
			{
				foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(field.IsNotSerialized || field.IsInitOnly || !(field.IsPublic || field.IsDefined(typeof(SerializeField))))
						continue;
					object value = field.GetValue(original);
					if(value is Object[] array)
					{
						Object[] mapped = (Object[])Array.CreateInstance(array.GetType().GetElementType(), array.Length);
						for(int i = 0; i < array.Length; i++)
							mapped[i] = array[i] is null ? null : copies.GetValueOrDefault(array[i], array[i]);
						value = mapped;
					}
					else if(value is Object obj)
						value = copies.GetValueOrDefault(obj, obj);
					field.SetValue(copy, value);
				}
			}
		}

		internal void RemoveFromScene()
		{
			inScene = false;
			Engine.objects.Remove(this);
			foreach(Transform child in transform)
				child.gameObject.RemoveFromScene();
		}

		internal override void Destroyed()
		{
			base.Destroyed();
			foreach(Transform child in transform)
				child.gameObject.Destroyed();
			foreach(Component component in components)
				component.destroyed = true;
			transform.Attach(null);
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal override void Destroyed()
		{
			base.Destroyed();
			gameObject.components.Remove(this);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Runs to its first yield now; each yield resumes at the end of a frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if(routine.MoveNext())
				Engine.coroutines.Add((this, routine));
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}
}
