// Stand-in for the Unity engine: Object, GameObject and components; AddComponent calls Awake, Instantiate copies a GameObject with its components and children, SendMessage calls a named method by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		private string m_name = string.Empty;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		/// <summary>As in Unity, an object reference tests true when it is not null.</summary>
		public static implicit operator bool(Object p_object)
		{
			return !ReferenceEquals(p_object, null);
		}

		/// <summary>A GameObject's copy in the scene, named with "(Clone)": its tag, transform values, a copy of each component (Awake called) and of each child.</summary>
		public static Object Instantiate(Object p_original)
		{
			GameObject original = p_original as GameObject;
			return original.clone(original.name + "(Clone)");
		}

		/// <summary>Calls the method the type declares (public or not, with no parameters), if any.</summary>
		internal static void callMessage(object p_target, string p_method)
		{
			MethodInfo method = p_target.GetType().GetMethod(p_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (null != method)
			{
				invoke(method, p_target, new object[0]);
			}
		}

		internal static object invoke(MethodInfo p_method, object p_target, object[] p_args)
		{
			try
			{
				return p_method.Invoke(p_target, p_args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }

		public Transform transform { get { return m_gameObject.transform; } }

		public override string name
		{
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}

		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		public Component[] GetComponentsInChildren(Type p_type)
		{
			return m_gameObject.GetComponentsInChildren(p_type);
		}

		public Component GetComponentInChildren(Type p_type)
		{
			return m_gameObject.GetComponentInChildren(p_type);
		}

		/// <summary>A copy holding the same field values, not yet on an object.</summary>
		internal Component copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class GameObject : Object
	{
		internal static List<GameObject> s_objects = new List<GameObject>();

		private List<Component> m_components = new List<Component>();
		private Transform m_transform;
		private bool m_active = true;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string p_name)
		{
			name = p_name;
			m_transform = new Transform();
			attach(m_transform);
			s_objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }

		public bool active
		{
			get { return m_active; }
			set { m_active = value; }
		}

		public void SetActive(bool p_value)
		{
			m_active = p_value;
		}

		public Animation animation { get { return GetComponent(typeof(Animation)) as Animation; } }

		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }

		/// <summary>Creates the component on this object and calls its Awake, if its class has one.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			attach(component);
			callMessage(component, "Awake");
			return component;
		}

		internal GameObject clone(string p_name)
		{
			GameObject copy = new GameObject(p_name);
			copy.tag = tag;
			copy.m_active = m_active;
			copy.m_transform.localPosition = m_transform.localPosition;
			copy.m_transform.localRotation = m_transform.localRotation;
			copy.m_transform.localScale = m_transform.localScale;
			foreach (Component component in m_components)
			{
				if (component != m_transform)
				{
					Component copied = component.copy();
					copy.attach(copied);
					callMessage(copied, "Awake");
				}
			}
			foreach (Transform child in m_transform.m_children)
			{
				child.gameObject.clone(child.gameObject.name).transform.parent = copy.m_transform;
			}
			return copy;
		}

		private void attach(Component p_component)
		{
			p_component.m_gameObject = this;
			m_components.Add(p_component);
		}

		public Component GetComponent(Type p_type)
		{
			foreach (Component component in m_components)
			{
				if (p_type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		/// <summary>This object's components of the type, then its children's, depth first.</summary>
		public Component[] GetComponentsInChildren(Type p_type)
		{
			List<Component> found = new List<Component>();
			collect(p_type, found);
			return found.ToArray();
		}

		private void collect(Type p_type, List<Component> p_found)
		{
			foreach (Component component in m_components)
			{
				if (p_type.IsInstanceOfType(component))
				{
					p_found.Add(component);
				}
			}
			foreach (Transform child in m_transform.m_children)
			{
				child.gameObject.collect(p_type, p_found);
			}
		}

		public Component GetComponentInChildren(Type p_type)
		{
			Component[] found = GetComponentsInChildren(p_type);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>The first active object created with that name that still exists, or null.</summary>
		public static GameObject Find(string p_name)
		{
			foreach (GameObject gameObject in s_objects)
			{
				if (gameObject.m_active && gameObject.name == p_name)
				{
					return gameObject;
				}
			}
			return null;
		}

		public void SendMessage(string p_method)
		{
			send(p_method, new object[0]);
		}

		/// <summary>Calls the named method (public or private) on every component of this object that has it.</summary>
		public void SendMessage(string p_method, object p_value)
		{
			send(p_method, new object[] { p_value });
		}

		private void send(string p_method, object[] p_args)
		{
			bool received = false;
			foreach (Component component in m_components.ToArray())
			{
				foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (method.Name == p_method && method.GetParameters().Length == p_args.Length)
					{
						invoke(method, component, p_args);
						received = true;
						break;
					}
				}
			}
			if (!received)
			{
				Debug.Log("SendMessage " + p_method + " has no receiver!");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine up to its first yield now; Engine.step resumes it each frame.</summary>
		public Coroutine StartCoroutine(System.Collections.IEnumerator p_routine)
		{
			return Engine.start(p_routine);
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			T instance = new T();
			callMessage(instance, "Awake");
			return instance;
		}
	}
}
