// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, ScriptableObject): plain objects that the frame loop of
// Engine.cs drives; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		/// <summary>
		/// A destroyed object here still compares unequal to null, unlike Unity, whose == reports
		/// destroyed objects as null.
		/// </summary>
		internal bool m_bDestroyed;
		internal bool m_bKeep;

		/// <summary>
		/// Destruction happens at once here, while Unity delays it until after the current Update
		/// loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null || obj.m_bDestroyed)
				return;
			if (obj is Component c && !(obj is Transform))
			{
				c.gameObject.m_Components.Remove(c);
				Engine.Disable(c);
			}
			else if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.m_Children.ToArray())
					Destroy(child.gameObject);
				foreach (var comp in go.m_Components.ToArray())
				{
					Engine.Disable(comp);
					comp.m_bDestroyed = true;
				}
				go.transform.parent = null;
				Engine.s_Objects.Remove(go);
			}
			obj.m_bDestroyed = true;
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj is Component c ? c.gameObject : (GameObject)obj;
			go.transform.root.gameObject.m_bKeep = true;
		}

		/// <summary>
		/// A copy of the object, its components' fields and its children; the copy wakes once it
		/// is whole. The host keeps prefabs as inactive objects, so a copy is always active, as an
		/// instance of a prefab asset is.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var source = original is Component c ? c.gameObject : (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)");
			copy.active = false;
			copy.tag = source.tag;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (var comp in source.m_Components.Where(x => !(x is Transform)))
			{
				var clone = copy.AddComponent(comp.GetType());
				// Every instance field is copied, private and unserialized ones included, whereas
				// Unity's Instantiate copies only serialized fields.
				foreach (var field in comp.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (field.DeclaringType != typeof(Component) && field.DeclaringType != typeof(Object))
						field.SetValue(clone, field.GetValue(comp));
			}
			foreach (Transform child in source.transform)
			{
				var childCopy = (GameObject)Instantiate(child.gameObject);
				childCopy.name = child.gameObject.name;
				childCopy.transform.parent = copy.transform;
			}
			copy.active = true;
			return original is Component ? copy.GetComponent(original.GetType()) : copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		bool m_bActive = true;
		/// <summary>
		/// Any string is accepted here; Unity throws on a tag that is not defined in its tag list.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string szName)
		{
			name = szName;
			transform = AddComponent<Transform>();
			Engine.s_Objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public bool active
		{
			get { return m_bActive; }
			set
			{
				if (m_bActive == value)
					return;
				if (!value)
					m_Components.ToList().ForEach(Engine.Disable);
				m_bActive = value;
				if (value)
					m_Components.ToList().ForEach(Engine.Enable);
			}
		}

		public void SetActiveRecursively(bool bActive)
		{
			active = bActive;
			foreach (Transform child in transform.m_Children.ToArray())
				child.gameObject.SetActiveRecursively(bActive);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var comp = (Component)Activator.CreateInstance(type);
			comp.gameObject = this;
			comp.name = name;
			m_Components.Add(comp);
			if (m_bActive)
				Engine.Enable(comp);
			return comp;
		}

		public Component GetComponent(Type type)
		{
			return m_Components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public void SendMessage(string szMethod, object value = null)
		{
			foreach (var comp in m_Components.ToArray())
				Engine.Call(comp, szMethod, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool m_bAwoken;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			// Inactive children are searched too, unlike Unity's default for this call, which
			// skips inactive objects.
			var found = new List<T>(gameObject.m_Components.OfType<T>());
			foreach (Transform child in transform)
				found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bStarted;

		public static void print(object message)
		{
			Engine.Log(Convert.ToString(message));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { m_Owner = this, m_Routine = routine };
			coroutine.Step();
			if (!coroutine.m_bDone)
				Engine.s_Coroutines.Add(coroutine);
			return coroutine;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			return StartCoroutine(routine);
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(string szClassName)
		{
			// An unknown class name throws here, since First finds nothing, where Unity logs a
			// message and returns null.
			var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(szClassName)).First(t => t != null);
			return (ScriptableObject)Activator.CreateInstance(type);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> m_Children = new List<Transform>();
		Transform m_Parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				m_Parent?.m_Children.Remove(this);
				// Setting the parent keeps localPosition, rotation and scale, so the world
				// position changes; Unity's parent setter keeps the world position instead.
				m_Parent = value;
				m_Parent?.m_Children.Add(this);
			}
		}

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

		Vector3 lossyScale { get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, localPosition); }
			set
			{
				if (m_Parent == null)
				{
					localPosition = value;
					return;
				}
				var v = Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
				var s = m_Parent.lossyScale;
				localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public void LookAt(Vector3 vTarget)
		{
			rotation = Quaternion.LookRotation(vTarget - position);
		}

		public Transform Find(string szPath)
		{
			var t = this;
			foreach (var szName in szPath.Split('/'))
			{
				t = t?.m_Children.FirstOrDefault(c => c.gameObject.name == szName);
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}
	}
}
