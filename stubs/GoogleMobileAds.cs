// Stand-in for the Google Mobile Ads plug-in: banners that print what they are told and report a
// load at once. No ad is fetched or shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
			Debug.Log("MobileAds.Initialize " + appId);
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		private readonly string m_name;

		private AdSize(string name)
		{
			m_name = name;
		}

		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
		public static readonly AdSize MediumRectangle = new AdSize("MediumRectangle");

		public override string ToString()
		{
			return m_name;
		}
	}

	public enum AdPosition
	{
		Top,
		Bottom,
		Center,
	}

	public class BannerView
	{
		private readonly string m_name;

		public event EventHandler<EventArgs> OnAdLoaded;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			m_name = "BannerView " + adUnitId + " " + size + " " + position;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log(m_name + " LoadAd");
			// Raised inside LoadAd, before it returns; the real plug-in raises it later, once an
			// ad request succeeds.
			if (OnAdLoaded != null)
			{
				OnAdLoaded(this, EventArgs.Empty);
			}
		}

		public void Show()
		{
			Debug.Log(m_name + " Show");
		}

		public void Hide()
		{
			Debug.Log(m_name + " Hide");
		}

		public void Destroy()
		{
			Debug.Log(m_name + " Destroy");
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}
}
