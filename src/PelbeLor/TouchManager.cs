/*
 * Dispatches each new single-finger tap or left mouse click to the registered touch targets,
 * highest priority first. Adding or removing a target, or calling SetNeedSort, marks the list
 * dirty, and the list is re-sorted lazily on the next tap. Dispatch stops at the first target that
 * both accepts the touch and is marked forcing.
 */
using System.Collections.Generic;
using UnityEngine;
using PelbeLor.Library.Unity;

namespace PelbeLor
{
	public class TouchManager : TMonoSingleton<TouchManager>
	{
		private List<ITouchable> m_touchObjectList = new List<ITouchable>();
		private bool m_isTouchEnabled = true;
		public bool isTouchEnabled { get { return m_isTouchEnabled; } set { m_isTouchEnabled = value; } }

		private void OnDestroy()
		{
			clearTouchList ();
		}

		private bool m_isNeedSort = false;
		private float m_delay = 0;
		public void SetDelay()
		{
			m_delay = 0.2f;
		}

		private void Update()
		{
			if (m_isTouchEnabled == false)
			{
				return;
			}

			// While the delay is positive, the whole frame is skipped, so a tap made during the
			// delay is dropped, not queued.
			if (0 < m_delay)
			{
				m_delay -= Time.deltaTime;
				return;
			}

			bool isTouched = false;
			Vector3 screenPos = new Vector3 ();

			if (Input.touchCount == 1)
			{
				if (Input.GetTouch (0).phase == TouchPhase.Began)
				{
					isTouched = true;
					screenPos = Input.GetTouch (0).position;
				}
			}
			// The mouse is checked after the touch, so when both happen in one frame the mouse
			// position wins.
			if (Input.GetMouseButtonDown (0))
			{
				isTouched = true;
				screenPos = Input.mousePosition;
			}

			if (isTouched)
			{
				if (m_isNeedSort)
				{
					sortTouchList ();
				}

				var pos = Camera.main.ScreenToWorldPoint (screenPos);
				// Screen z is 0, so the converted point sits at the camera's depth; clearing z
				// puts it on the z = 0 plane.
				pos.z = 0;

				foreach(var touchObject in m_touchObjectList.ToArray ())
				{
					if (touchObject.NotifyTouch (TouchPhase.Began, pos))
					{
						if (touchObject.IsForce ())
						{
							break;
						}
					}
				}
			}
		}

		public void AddTouchObject(ITouchable touchObject)
		{
			if (null == m_touchObjectList.Find (delegate(ITouchable x)
				{
					return x == touchObject;
				}))
			{
				m_touchObjectList.Add (touchObject);
				m_isNeedSort = true;
			}
		}

		public void RemoveTouchObject(ITouchable touchObject)
		{
			if (null != m_touchObjectList.Find (delegate(ITouchable x)
				{
					return x == touchObject;
				}))
			{
				m_touchObjectList.Remove (touchObject);
				m_isNeedSort = true;
			}
		}

		private void sortTouchList()
		{
			m_touchObjectList.Sort (delegate(ITouchable x, ITouchable y)
				{
					// Returning y minus x sorts the highest priority first: with x=5 and y=2 the
					// result is -3, which places 5 ahead of 2.
					return y.GetPriority () - x.GetPriority ();
				});

			m_isNeedSort = false;
		}

		public void SetNeedSort()
		{
			m_isNeedSort = true;
		}

		private void clearTouchList()
		{
			m_touchObjectList.Clear ();
		}
	}
}
