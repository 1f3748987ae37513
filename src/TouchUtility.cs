/*
 * Attaches a touch callback and priority to a named scene object's touch component, then asks
 * TouchManager to re-sort its targets.
 */
using UnityEngine;
using PelbeLor;
using PelbeLor.Library.Unity;

public class TouchUtility
{
	public static void SetCallback(string name, TouchCallbackFunction callback, int priority = 0)
	{
		GameObject goWorld = GameObject.Find (name);
		if (null == goWorld)
		{
			return;
		}

		ITouchable touchObject = null;
		// When both components exist, the collider-based one is chosen; when there is neither, or
		// no object is found, nothing changes.
		if (null != goWorld.GetComponent<TouchColliderObject>())
		{
			touchObject = goWorld.GetComponent<TouchColliderObject>();
		}
		else if (null != goWorld.GetComponent<TouchAllObject>())
		{
			touchObject = goWorld.GetComponent<TouchAllObject>();
		}

		if(touchObject == null)
		{
			return;
		}

		touchObject.SetCallbackFunction (callback);
		touchObject.SetPriority (priority);

		TouchManager.Instance.SetNeedSort ();
	}
}
