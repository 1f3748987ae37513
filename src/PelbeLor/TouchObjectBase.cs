/*
 * Base for touch targets: each instance registers itself with TouchManager while enabled and
 * unregisters when disabled. It keeps a priority, which the manager uses for ordering, and a
 * forcing flag, which the manager uses to stop dispatch. Forcing defaults to true. Accepted
 * touches are forwarded to the single callback that was set last.
 */
using UnityEngine;

namespace PelbeLor
{
	public abstract class TouchObjectBase : MonoBehaviour, ITouchable
	{
		public abstract bool NotifyTouch(TouchPhase phase, Vector3 pos);

		private int m_priority;
		private bool m_isForce = true;
		private TouchCallbackFunction m_touchCallbackFunction;

		private void OnEnable()
		{
			TouchManager.Instance.AddTouchObject (this);
		}

		private void OnDisable()
		{
			TouchManager.Instance.RemoveTouchObject (this);
		}

		private void OnApplicationQuit()
		{
			Destroy (this);
		}

		public int GetPriority()
		{
			return m_priority;
		}

		public void SetPriority(int priority)
		{
			m_priority = priority;
		}

		public bool IsForce()
		{
			return m_isForce;
		}

		public void SetForce(bool isForce)
		{
			m_isForce = isForce;
		}

		public void SetCallbackFunction(TouchCallbackFunction callback)
		{
			m_touchCallbackFunction = callback;
		}

		protected virtual void touch(TouchPhase phase, Vector3 pos)
		{
			if (m_touchCallbackFunction != null)
			{
				m_touchCallbackFunction (phase, pos);
			}
		}
	}
}
