/*
 * Runs a singleton that passes back-button, application-pause, game-pause and game-resume events
 * to registered callbacks. Initialize must run before any Set...Callback call, because it creates
 * the four lists that those methods read without a null check. Pause and Resume set Time.timeScale
 * to 0 or 1 and then run their lists, and IsPaused reads that same scale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PelbeLor
{
	public class SystemManager : PelbeLor.Library.Unity.TMonoSingleton<SystemManager>
	{
		private List<VoidCallback> m_onBackPressCallback;
		private List<VoidCallback> m_onApplicationPauseCallback;
		private List<VoidCallback> m_onUpdatePauseCallback;
		private List<VoidCallback> m_onUpdateResumeCallback;
		/// <summary>
		/// This is true only when timeScale is exactly 0, so a slow-motion scale such as 0.5 counts
		/// as running.
		/// </summary>
		public bool IsPaused { get { return (0.0f == Time.timeScale); } }

		public override void Initialize ()
		{
			m_onBackPressCallback = new List<VoidCallback> ();
			m_onApplicationPauseCallback = new List<VoidCallback>();
			m_onUpdatePauseCallback = new List<VoidCallback>();
			m_onUpdateResumeCallback = new List<VoidCallback>();

			// Back-press polling begins only here, so Escape is not handled before Initialize
			// runs.
			StartCoroutine (PauseCoroutine ());
		}

		private void OnApplicationPause()
		{
			if (null != m_onApplicationPauseCallback)
			{
				// Iterating a ToArray copy lets a callback register another callback without
				// breaking the loop; the new callback runs from the next event onward.
				foreach (VoidCallback callback in m_onApplicationPauseCallback.ToArray ())
				{
					callback ();
				}
			}
		}

		private IEnumerator PauseCoroutine()
		{
			DateTime delayTime = DateTime.UtcNow;

			while (true)
			{
				// GetKey stays true on every frame the key is held, so the 0.2-second window
				// throttles repeats: holding Escape fires the callbacks about five times a second.
				if (delayTime <= DateTime.UtcNow &&  Input.GetKey(KeyCode.Escape))
				{
					if (null != m_onBackPressCallback)
					{
						foreach (VoidCallback callback in m_onBackPressCallback.ToArray ())
						{
							callback ();
						}
					}
					delayTime = DateTime.UtcNow.AddSeconds (0.2f);
				}

				yield return null;
			}
		}

		public void Pause()
		{
			Time.timeScale = 0.0f;

			if (null != m_onUpdatePauseCallback)
			{
				foreach (VoidCallback callback in m_onUpdatePauseCallback.ToArray ())
				{
					callback ();
				}
			}
		}

		public void Resume()
		{
			Time.timeScale = 1.0f;

			if (null != m_onUpdateResumeCallback)
			{
				foreach (VoidCallback callback in m_onUpdateResumeCallback.ToArray ())
				{
					callback ();
				}
			}
		}

		public void Quit()
		{
			Application.Quit ();
		}

		public void SetOnBackPressCallback(VoidCallback callback)
		{
			// Find returns null when no equal delegate is present, so each callback is added at
			// most once; delegate equality compares both the target and the method.
			if (null == m_onBackPressCallback.Find (delegate (VoidCallback x)
			{
				return x == callback;
			}))
			{
				m_onBackPressCallback.Add (callback);
			}
		}

		public void SetOnApplicationPauseCallback(VoidCallback callback)
		{
			if(null == m_onApplicationPauseCallback.Find(delegate(VoidCallback x)
				{
					return x == callback;
				}))
			{
				m_onApplicationPauseCallback.Add(callback);
			}
		}

		public void SetOnUpdatePauseCallback(VoidCallback callback)
		{
			if(null == m_onUpdatePauseCallback.Find(delegate(VoidCallback x)
				{
					return x == callback;
				}))
			{
				m_onUpdatePauseCallback.Add(callback);
			}
		}

		public void SetOnUpdateResumeCallback(VoidCallback callback)
		{
			if(null == m_onUpdateResumeCallback.Find(delegate(VoidCallback x)
				{
					return x == callback;
				}))
			{
				m_onUpdateResumeCallback.Add(callback);
			}
		}
	}
}
