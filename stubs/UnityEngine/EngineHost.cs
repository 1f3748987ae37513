// Stand-in for the Unity engine: the player loop. The one entry that is the stand-in's own, for
// the program that plays Unity's part: it loads a scene that the host builds, runs frames, sets
// the input of a frame and delivers the engine's messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		private static readonly List<GameObject> s_objects = new List<GameObject>();
		private static readonly List<Object> s_destroyQueue = new List<Object>();
		private static readonly List<Action> s_nextFrame = new List<Action>();
		private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		private static bool s_isLoading;

		/// <summary>Exceptions the scripts threw; Unity logs them and goes on.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static bool IsQuit { get; internal set; }

		/// <summary>Unloads everything: no object, no input, time running, nothing registered.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects)
			{
				go.m_isDestroyed = true;
				foreach (Component component in go.m_components)
				{
					component.m_isDestroyed = true;
				}
			}
			s_objects.Clear();
			s_destroyQueue.Clear();
			s_nextFrame.Clear();
			Exceptions.Clear();
			Resources.s_registered.Clear();
			Input.Clear();
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			IsQuit = false;
			Social.Active = null;
			IronSource.Reset();
		}

		/// <summary>Builds a scene, then wakes it as Unity loads one: every object is there before any Awake.</summary>
		public static void LoadScene(Action build)
		{
			s_isLoading = true;
			build();
			s_isLoading = false;
			foreach (GameObject go in s_objects.ToArray())
			{
				foreach (MonoBehaviour behaviour in Behaviours(go))
				{
					if (go.activeInHierarchy && !go.m_isDestroyed)
					{
						Enable(behaviour);
					}
				}
			}
		}

		/// <summary>Takes a built object out of the scene, to be used as a prefab.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			s_objects.Remove(go);
			go.m_isInScene = false;
			foreach (Transform child in go.transform.m_children)
			{
				MakePrefab(child.gameObject);
			}
			return go;
		}

		/// <summary>An asset that Resources.Load finds under the path: a prefab or a blank placeholder.</summary>
		public static void RegisterAsset(string path, Object asset)
		{
			Resources.s_registered[path] = asset;
		}

		public static void SetMouseDown(Vector3 screenPosition)
		{
			Input.s_mouseDown = true;
			Input.mousePosition = screenPosition;
		}

		public static void SetKey(KeyCode key)
		{
			Input.s_keys.Add(key);
		}

		/// <summary>One frame: Start, the services' callbacks, FixedUpdate, Update, coroutines, then the end-of-frame destruction.</summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Action[] callbacks = s_nextFrame.ToArray();
			s_nextFrame.Clear();
			foreach (MonoBehaviour behaviour in ActiveBehaviours())
			{
				if (!behaviour.m_isStarted && IsActive(behaviour))
				{
					behaviour.m_isStarted = true;
					Call(behaviour, "Start", null);
				}
			}
			// Services answer after the first Start of the frame, as their answers come in later.
			foreach (Action callback in callbacks)
			{
				Run(callback);
			}
			CallAll("FixedUpdate");
			CallAll("Update");
			foreach (MonoBehaviour behaviour in ActiveBehaviours())
			{
				foreach (IEnumerator routine in behaviour.m_coroutines.ToArray())
				{
					if (IsActive(behaviour) && behaviour.m_coroutines.Contains(routine) && !Run(() => routine.MoveNext()))
					{
						behaviour.m_coroutines.Remove(routine);
					}
				}
			}
			while (s_destroyQueue.Count > 0)
			{
				Object obj = s_destroyQueue[0];
				s_destroyQueue.RemoveAt(0);
				DestroyNow(obj);
			}
			Input.Clear();
		}

		/// <summary>Sends a message to every script on the object that has the method; false when none has.</summary>
		public static bool Send(GameObject go, string methodName, object value)
		{
			bool isReceived = false;
			foreach (MonoBehaviour behaviour in Behaviours(go))
			{
				isReceived |= Call(behaviour, methodName, value);
			}
			return isReceived;
		}

		/// <summary>Sends a message to every active script in the scene, as Unity sends OnApplicationPause.</summary>
		public static void Broadcast(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in ActiveBehaviours())
			{
				Call(behaviour, methodName, value);
			}
		}

		internal static void Later(Action action)
		{
			s_nextFrame.Add(action);
		}

		internal static void AddToScene(GameObject go)
		{
			go.m_isInScene = true;
			s_objects.Add(go);
		}

		internal static List<GameObject> ActiveObjects()
		{
			return s_objects.FindAll(go => !go.m_isDestroyed && go.activeInHierarchy);
		}

		internal static void OnComponentAdded(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && !s_isLoading && component.gameObject.m_isInScene && component.gameObject.activeInHierarchy)
			{
				Enable(behaviour);
			}
		}

		internal static void OnActiveChanged(GameObject go, bool isActive)
		{
			if (!go.m_isInScene || s_isLoading)
			{
				return;
			}
			foreach (MonoBehaviour behaviour in Behaviours(go))
			{
				if (isActive)
				{
					Enable(behaviour);
				}
				else
				{
					Disable(behaviour);
				}
			}
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					OnActiveChanged(child.gameObject, isActive);
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (!s_destroyQueue.Contains(obj))
			{
				s_destroyQueue.Add(obj);
			}
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.m_isDestroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component component = obj as Component;
				component.gameObject.m_components.Remove(component);
				if (component is MonoBehaviour && component.gameObject.activeInHierarchy)
				{
					Disable(component as MonoBehaviour);
				}
				Call(component as MonoBehaviour, "OnDestroy", null);
				component.m_isDestroyed = true;
				return;
			}
			if (go.activeInHierarchy)
			{
				go.SetActive(false);
			}
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				DestroyNow(child.gameObject);
			}
			foreach (MonoBehaviour behaviour in Behaviours(go))
			{
				Call(behaviour, "OnDestroy", null);
			}
			go.m_isDestroyed = true;
			foreach (Component component in go.m_components)
			{
				component.m_isDestroyed = true;
			}
			go.transform.parent = null;
			s_objects.Remove(go);
		}

		private static void Enable(MonoBehaviour behaviour)
		{
			if (!behaviour.m_isAwake)
			{
				behaviour.m_isAwake = true;
				Call(behaviour, "Awake", null);
			}
			if (!behaviour.m_isEnabled && behaviour.gameObject.activeInHierarchy)
			{
				behaviour.m_isEnabled = true;
				Call(behaviour, "OnEnable", null);
			}
		}

		private static void Disable(MonoBehaviour behaviour)
		{
			if (behaviour.m_isEnabled)
			{
				behaviour.m_isEnabled = false;
				// Deactivating an object stops its coroutines, as in Unity.
				behaviour.m_coroutines.Clear();
				Call(behaviour, "OnDisable", null);
			}
		}

		private static bool IsActive(MonoBehaviour behaviour)
		{
			return behaviour.m_isEnabled && !behaviour.m_isDestroyed && behaviour.gameObject.activeInHierarchy;
		}

		private static List<MonoBehaviour> Behaviours(GameObject go)
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (Component component in go.m_components)
			{
				if (component is MonoBehaviour)
				{
					behaviours.Add(component as MonoBehaviour);
				}
			}
			return behaviours;
		}

		private static List<MonoBehaviour> ActiveBehaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in ActiveObjects())
			{
				behaviours.AddRange(Behaviours(go).FindAll(IsActive));
			}
			return behaviours;
		}

		private static void CallAll(string methodName)
		{
			foreach (MonoBehaviour behaviour in ActiveBehaviours())
			{
				if (behaviour.m_isStarted && IsActive(behaviour))
				{
					Call(behaviour, methodName, null);
				}
			}
		}

		// A message reaches a method of that name, public or not, declared on the script's class or a
		// base class; a parameter the message does not carry takes its default value.
		private static bool Call(MonoBehaviour behaviour, string methodName, object value)
		{
			if (behaviour == null)
			{
				return false;
			}
			MethodInfo method = FindMethod(behaviour.GetType(), methodName);
			if (method == null)
			{
				return false;
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; ++i)
			{
				args[i] = (i == 0 && value != null) ? value : (parameters[i].HasDefaultValue ? parameters[i].DefaultValue : null);
			}
			Run(() => method.Invoke(behaviour, args));
			return true;
		}

		private static MethodInfo FindMethod(Type type, string methodName)
		{
			string key = type.FullName + "." + methodName;
			MethodInfo method;
			if (!s_methods.TryGetValue(key, out method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				}
				s_methods[key] = method;
			}
			return method;
		}

		private static void Run(Action action)
		{
			Run(() => { action(); return true; });
		}

		private static bool Run(Func<bool> action)
		{
			try
			{
				return action();
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException ? e.InnerException : e;
				Exceptions.Add(inner);
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
				return false;
			}
		}
	}
}
