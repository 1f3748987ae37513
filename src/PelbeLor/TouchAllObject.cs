/*
 * Touch target that accepts every touch and reports it as handled.
 */
using UnityEngine;

namespace PelbeLor
{
	public class TouchAllObject : TouchObjectBase
	{
		public override bool NotifyTouch(TouchPhase phase, Vector3 pos)
		{
			touch (phase, pos);
			return true;
		}
	}
}
