// Stand-in for NGUI, the Unity UI plug-in: labels, tweens that keep their direction without
// animating, click listeners, 2D sprites and popup lists, as the game's scripts use them.
using System;
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UITweener : MonoBehaviour
{
	/// <summary>The way it was last played; Toggle until it is played.</summary>
	public Direction direction = Direction.Toggle;

	public void PlayForward()
	{
		direction = Direction.Forward;
	}

	public void PlayReverse()
	{
		direction = Direction.Reverse;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	public float duration = 1f;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>();
		if (tween == null)
		{
			tween = go.AddComponent<TweenAlpha>();
		}
		tween.from = tween.to;
		tween.to = alpha;
		tween.duration = duration;
		tween.PlayForward();
		return tween;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}

	void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}
}

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
}

public class UIPopupList : MonoBehaviour
{
	public bool isOpen;
	public List<string> items = new List<string>();
	/// <summary>The handler the scene wires to the list (NGUI keeps a list of EventDelegates).</summary>
	public Action onChange;

	private string m_value = string.Empty;

	public string value
	{
		get { return m_value; }
		set
		{
			m_value = value;
			if (onChange != null)
			{
				onChange();
			}
		}
	}
}
