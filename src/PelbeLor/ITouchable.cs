using UnityEngine;

namespace PelbeLor
{
	/// <summary>
	/// An object that TouchManager offers touches to, highest priority first.
	/// </summary>
	public interface ITouchable
	{
		bool NotifyTouch(TouchPhase phase, Vector3 pos);

		int GetPriority();

		void SetPriority(int priority);

		bool IsForce();

		void SetCallbackFunction(TouchCallbackFunction callback);
	}
}
