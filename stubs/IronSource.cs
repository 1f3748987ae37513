// Stand-in for the ironSource ads plug-in: the agent prints each call; an interstitial shows once
// loaded and then closes; a rewarded video is available once init names its unit, and showing it
// rewards and closes.
using System;
using UnityEngine;

public static class IronSourceAdUnits
{
	public const string REWARDED_VIDEO = "rewardedvideo";
	public const string INTERSTITIAL = "interstitial";
}

public class IronSourcePlacement
{
	public IronSourcePlacement(string placementName)
	{
		this.placementName = placementName;
	}

	public string placementName { get; private set; }
}

public static class IronSourceEvents
{
	public static event Action onInterstitialAdClosedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action onRewardedVideoAdClosedEvent;

	internal static void InterstitialAdClosed()
	{
		if (onInterstitialAdClosedEvent != null)
		{
			onInterstitialAdClosedEvent();
		}
	}

	internal static void RewardedVideoAdRewarded(IronSourcePlacement placement)
	{
		if (onRewardedVideoAdRewardedEvent != null)
		{
			onRewardedVideoAdRewardedEvent(placement);
		}
	}

	internal static void RewardedVideoAdClosed()
	{
		if (onRewardedVideoAdClosedEvent != null)
		{
			onRewardedVideoAdClosedEvent();
		}
	}

	internal static void Clear()
	{
		onInterstitialAdClosedEvent = null;
		onRewardedVideoAdRewardedEvent = null;
		onRewardedVideoAdClosedEvent = null;
	}
}

public class IronSource
{
	private static IronSource s_agent;

	private bool m_isRewardedVideo;
	private bool m_isInterstitialLoaded;

	public static IronSource Agent
	{
		get
		{
			if (s_agent == null)
			{
				s_agent = new IronSource();
			}
			return s_agent;
		}
	}

	public void init(string appKey, params string[] adUnits)
	{
		Debug.Log("IronSource.init " + appKey + " " + string.Join(" ", adUnits));
		// Availability stays as this call sets it, whereas the real SDK reports it only once a
		// video has loaded.
		m_isRewardedVideo = Array.IndexOf(adUnits, IronSourceAdUnits.REWARDED_VIDEO) >= 0;
	}

	public void validateIntegration()
	{
		Debug.Log("IronSource.validateIntegration");
	}

	public void loadInterstitial()
	{
		Debug.Log("IronSource.loadInterstitial");
		m_isInterstitialLoaded = true;
	}

	public bool isInterstitialReady()
	{
		return m_isInterstitialLoaded;
	}

	public void showInterstitial()
	{
		Debug.Log("IronSource.showInterstitial");
		if (m_isInterstitialLoaded)
		{
			m_isInterstitialLoaded = false;
			// The closed event fires before this call returns, whereas the real SDK raises ad
			// events later.
			IronSourceEvents.InterstitialAdClosed();
		}
	}

	public bool isRewardedVideoAvailable()
	{
		return m_isRewardedVideo;
	}

	public void showRewardedVideo(string placementName)
	{
		Debug.Log("IronSource.showRewardedVideo " + placementName);
		if (m_isRewardedVideo)
		{
			IronSourceEvents.RewardedVideoAdRewarded(new IronSourcePlacement(placementName));
			IronSourceEvents.RewardedVideoAdClosed();
		}
	}

	internal static void Reset()
	{
		s_agent = null;
		IronSourceEvents.Clear();
	}
}
