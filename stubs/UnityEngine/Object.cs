// Stand-in for the Unity engine (UnityEngine): objects, components and transforms as the game's
// scripts use them. No simulation, no drawing; the player loop is in EngineHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string m_name = string.Empty;
		internal bool m_isDestroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.m_isDestroyed;
			bool bNull = ReferenceEquals(b, null) || b.m_isDestroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == (other as Object);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Unity adds the type in parentheses after the name; this gives the name alone.
			return name;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be copied here: a component makes source null and the next
			// line throws, whereas Unity clones that component's whole object and returns the
			// copied component.
			GameObject source = original as GameObject;
			GameObject copy = source.Clone(null);
			copy.name = source.name + "(Clone)";
			if (copy.activeInHierarchy)
			{
				EngineHost.OnActiveChanged(copy, true);
			}
			return copy as T;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			(copy as GameObject).transform.position = position;
			(copy as GameObject).transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj)
		{
			EngineHost.Destroy(obj);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in EngineHost.ActiveObjects())
			{
				foreach (Component component in go.m_components)
				{
					if (component is T)
					{
						found.Add(component as T);
					}
				}
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_isInScene;
		private bool m_activeSelf = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get { return m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			m_components.Add(transform);
			EngineHost.AddToScene(this);
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
			{
				return;
			}
			bool before = activeInHierarchy;
			m_activeSelf = value;
			if (before != activeInHierarchy)
			{
				EngineHost.OnActiveChanged(this, value);
			}
		}

		public T GetComponent<T>()
		{
			foreach (Component component in m_components)
			{
				if (component is T)
				{
					return (T)(object)component;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			return AddComponent(typeof(T)) as T;
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			m_components.Add(component);
			EngineHost.OnComponentAdded(component);
			return component;
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!EngineHost.Send(this, methodName, value))
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.ActiveObjects())
			{
				// Only plain names match here, whereas Unity also resolves a slash-separated path.
				if (go.name == name)
				{
					return go;
				}
			}
			return null;
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.m_activeSelf = m_activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.rotation = transform.rotation;
			foreach (Component component in m_components)
			{
				if (component is Transform)
				{
					continue;
				}
				Component clone = (Component)Activator.CreateInstance(component.GetType());
				clone.gameObject = copy;
				// Unity copies the serialized (public) fields; the rest keep their initial values.
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					// References that point inside the copied hierarchy keep pointing at the
					// originals, whereas Unity redirects them to the matching copies.
					field.SetValue(clone, field.GetValue(component));
				}
				copy.m_components.Add(clone);
			}
			foreach (Transform child in transform.m_children)
			{
				child.gameObject.Clone(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_isAwake;
		internal bool m_isEnabled;
		internal bool m_isStarted;
		internal readonly List<IEnumerator> m_coroutines = new List<IEnumerator>();

		// As in Unity, the routine runs at once up to its first yield, then once a frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				// The yielded value is never read, so WaitForSeconds or any other yield
				// instruction waits exactly one frame, unlike Unity.
				m_coroutines.Add(routine);
			}
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		private Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// Only the parent's position is added, whereas Unity also applies the parent's
			// rotation and scale.
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		// The world position stays when the parent changes, as Unity's parent setter does.
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 world = position;
				if (m_parent != null)
				{
					m_parent.m_children.Remove(this);
				}
				m_parent = value;
				if (m_parent != null)
				{
					m_parent.m_children.Add(this);
				}
				position = world;
			}
		}

		public Transform Find(string name)
		{
			foreach (Transform child in m_children)
			{
				if (child.name == name && !child.m_isDestroyed)
				{
					return child;
				}
			}
			return null;
		}
	}
}
