/*
 * Delegate types for a plain notification and for a touch's phase and position.
 */
using UnityEngine;

namespace PelbeLor
{
	public delegate void VoidCallback();

	public delegate void TouchCallbackFunction(TouchPhase phase, Vector3 pos);
}
