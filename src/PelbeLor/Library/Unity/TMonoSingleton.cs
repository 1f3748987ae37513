using UnityEngine;

namespace PelbeLor.Library.Unity
{
	/// <summary>
	/// One instance of T: the one in the scene, else a new object holding it. Initialize runs once,
	/// before the instance is first handed out.
	/// </summary>
	public class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
	{
		private static T m_instance = null;
		private bool m_isInitialized = false;

		public static T Instance
		{
			get
			{
				if (null == m_instance)
				{
					m_instance = FindObjectOfType<T>();
					if (null == m_instance)
					{
						m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}

				if (false == m_instance.m_isInitialized)
				{
					m_instance.m_isInitialized = true;
					m_instance.Initialize();
				}
				return m_instance;
			}
		}

		public static T Create()
		{
			return Instance;
		}

		public virtual void Initialize()
		{
		}
	}
}
