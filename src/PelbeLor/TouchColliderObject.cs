/*
 * Touch target that accepts only touches whose camera ray hits its BoxCollider.
 */
using UnityEngine;

namespace PelbeLor
{
	public class TouchColliderObject : TouchObjectBase
	{
		public Camera m_camera;

		public override bool NotifyTouch(TouchPhase phase, Vector3 pos)
		{
			bool isTouched = false;

			RaycastHit hit;
			BoxCollider collider = GetComponent<BoxCollider> ();

			// The ray is cast from Input.mousePosition rather than from pos, and it stops at 100
			// units.
			if (collider.Raycast (m_camera.ScreenPointToRay (Input.mousePosition), out hit, 100f))
			{
				isTouched = true;
				touch (phase, pos);
			}

			return isTouched;
		}
	}
}
