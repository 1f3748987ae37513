using System;
using UnityEngine;
using PelbeLor.Library;
using PelbeLor.Library.Unity;
using PelbeLor;

namespace PelbeLor
{
	public class SPASAdManager : TMonoSingleton<SPASAdManager>
	{
		#region Properties
		public bool IsUseAdMob
		{
			get
			{
				return m_isUseAdMob && !m_isNoAdModeActivate;
			}
		}

		public bool IsInitRateUs
		{
			get
			{
				return m_isInitRateUs;
			}
		}
		#endregion

		#region Init
		public override void Initialize ()
		{
			if (PlayerPrefs.HasKey (m_lastAdMobInterstisialTimeKey))
			{
				m_lastAdMobInterstisialTime = Utility.ConvertFromUnixTimestamp (PlayerPrefs.GetInt (m_lastAdMobInterstisialTimeKey));
			}
			else
			{
				m_lastAdMobInterstisialTime = DateTime.UtcNow.AddMinutes (-5);
				PlayerPrefs.SetInt (m_lastAdMobInterstisialTimeKey, Utility.ConvertToUnixTimestamp (m_lastAdMobInterstisialTime));
			}

			//Init ironSource
			string appKey = string.Empty;
#if UNITY_ANDROID
			appKey = "IRONSOURCE_ANDROID_APP_KEY";
#elif UNITY_IPHONE
			appKey = "IRONSOURCE_IOS_APP_KEY";
#endif
			IronSource.Agent.init(appKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL);
			IronSource.Agent.validateIntegration();

			CheckNoAds ();

			InitInterstitialAd ();
			InitRewardVideo ();
		}

		public void CheckNoAds()
		{			
			if (PlayerPrefs.HasKey ("UM_InAppPurchaseManagerno_ads"))
			{
				ActivateNoAds ();
			}
		}

		public void ActivateNoAds()
		{
			m_isNoAdModeActivate = true;

			HideAdMobBanner ();
		}
		#endregion

		#region [AdMob]

		private bool m_isUseAdMob = false;
		private int m_adMobBannerId = 0;
		private int m_adMobMiddleBannerId = 0;
		private bool m_isNoAdModeActivate = false;
		private bool m_isInitRateUs = false;

		private int m_adMobInterstiscialRequestCount = 0;
		private DateTime m_lastAdMobInterstisialTime;
		private const string m_lastAdMobInterstisialTimeKey = "LastAdmobInterstisialTimeAd";

		private bool m_isMiddleAdLoaded = false;

		//admob
		private GoogleMobileAds.Api.BannerView admobBottomBannerView = null;
		private GoogleMobileAds.Api.BannerView admobMiddleBannerView = null;

		private string admobAppID;
		private string admobBottomBannerUnitId;
		private string admobMiddleBannerUnitId;

		private string m_rateUsAppId = string.Empty;

		public int AdMobInterstiscialMinute = 3;
		public int AdMobInterstiscialDelayCount = 4;

		public void InitAdMob()
		{
			m_isUseAdMob = true;

			admobAppID = "ADMOB_APP_ID";
			admobBottomBannerUnitId = "ADMOB_BOTTOM_BANNER_UNIT_ID";
			admobMiddleBannerUnitId = "ADMOB_MIDDLE_BANNER_UNIT_ID";

			GoogleMobileAds.Api.MobileAds.Initialize (admobAppID);

			InitAdmobBottomBanner ();

			InitAdmobMiddleBannerView ();
		}
		#endregion

		#region Bottom Banner
		public void InitAdmobBottomBanner ()
		{
			if (IsUseAdMob == false)
			{
				return;
			}

			this.admobBottomBannerView = new GoogleMobileAds.Api.BannerView (admobBottomBannerUnitId, GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom);

			var request = new GoogleMobileAds.Api.AdRequest.Builder ().Build ();

			this.admobBottomBannerView.LoadAd (request);
		}

		public void ShowAdMobBanner()
		{
			if (IsUseAdMob == false)
			{
				return;
			}

			admobBottomBannerView.Show ();
		}

		public void HideAdMobBanner()
		{
			if (admobBottomBannerView != null)
			{
				admobBottomBannerView.Hide ();
			}
		}
		#endregion

		#region Admob Intertitial
		private void InitInterstitialAd ()
		{
			IronSourceEvents.onInterstitialAdClosedEvent += OnAdmobIntertitialClosed;
		}

		public void OnAdmobIntertitialClosed()
		{
			MonoBehaviour.print ("OnAdmobIntertitialClosed event received.");

			this.LoadAdMobInterstitial ();
		}

		public void LoadAdMobInterstitial()
		{
			if (!IronSource.Agent.isInterstitialReady ()) {
				IronSource.Agent.loadInterstitial ();
			}
		}

		public void ShowAdmobIntertitialNow()
		{
			IronSource.Agent.showInterstitial();
		}

		public void ShowAdMobInterstisial()
		{
			if (IsUseAdMob == false)
			{
				return;
			}

			m_adMobInterstiscialRequestCount++;

			if (m_adMobInterstiscialRequestCount == 2)
			{
				LoadAdMobInterstitial ();
				return;
			}
			else if (!IronSource.Agent.isInterstitialReady ())
			{
				IronSource.Agent.loadInterstitial ();
				return;
			}

			if (AdMobInterstiscialDelayCount > m_adMobInterstiscialRequestCount)
			{
				return;
			}

			if (AdMobInterstiscialMinute >= (DateTime.UtcNow - m_lastAdMobInterstisialTime).TotalMinutes)
			{
				return;
			}

			if (UnityEngine.Random.Range (0, 2) == 0)
			{
				return;
			}

			//++++성공
			m_lastAdMobInterstisialTime = DateTime.UtcNow;

			PlayerPrefs.SetInt (m_lastAdMobInterstisialTimeKey, Utility.ConvertToUnixTimestamp (m_lastAdMobInterstisialTime));
			m_adMobInterstiscialRequestCount = 0;

			IronSource.Agent.showInterstitial ();
		}

		#endregion

		#region RewardVideo
		private void InitRewardVideo ()
		{
			//Adding the onRewardedVideoAdRewardedEvent event
			IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardVideo_OnAdRewarded;

			//Adding the onRewardedVideoAdClosedEvent event
			IronSourceEvents.onRewardedVideoAdClosedEvent += RewardVideo_OnAdClosed;

		}		

		public bool RewardVideoLoaded()
		{
			return isRewardVideoLoaded;
		}

		private System.Action rewardVideoAction = null;

		public void ShowAdmobRewardVideo(System.Action action)
		{
			Debug.LogError("VideoReady : " + 	IronSource.Agent.isRewardedVideoAvailable());


			
			if (IronSource.Agent.isRewardedVideoAvailable()) {
				rewardVideoAction = action;
				IronSource.Agent.showRewardedVideo("DefaultRewardedVideo");
			}
			else {
				GameManager.Instance.m_scene.NotReadyAD ();
			}
				
		}

		private void RewardVideo_OnAdRewarded(IronSourcePlacement placement)
		{
			Debug.LogError("reward");
			isRewardVideoGet = true;
		}

		string senderStr;

		private void RewardVideo_OnAdClosed()
		{
			Debug.LogError ("closed ");
			if (rewardVideoAction != null)
				rewardVideoAction ();
		}

		public bool isRewardVideoGet = false;
		private bool isRewardVideoLoaded = false;
		#endregion

		#region [Middle Banner]
		public void InitAdmobMiddleBannerView()
		{
			admobMiddleBannerView = new GoogleMobileAds.Api.BannerView(admobMiddleBannerUnitId, GoogleMobileAds.Api.AdSize.MediumRectangle, GoogleMobileAds.Api.AdPosition.Center);

			admobMiddleBannerView.OnAdLoaded += OnAdMobMiddleBannerLoaded;

			GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();

			admobMiddleBannerView.LoadAd(request);
		}

		public void OnAdMobMiddleBannerLoaded(object sender, EventArgs args)
		{
			m_isMiddleAdLoaded = true;
			admobMiddleBannerView.Hide();
		}

		public void OnAdmobMiddleBannerClosed(object sender, EventArgs args)
		{
			m_isMiddleAdLoaded = false;
			MonoBehaviour.print("OnAdmobMiddleBannerClosed event received.");

			admobMiddleBannerView.Destroy ();
			this.InitAdmobMiddleBannerView ();
		}

		public void ShowAdMobMiddleBanner()
		{
			if (IsUseAdMob == false)
			{
				return;
			}

			if (m_isMiddleAdLoaded == false)
			{
				return;
			}

			admobMiddleBannerView.Show ();
		}

		public void HideAdMobMiddleBanner()
		{
			if (IsUseAdMob == false)
			{
				return;
			}

			if (admobMiddleBannerView == null)
			{
				return;
			}

			admobMiddleBannerView.Hide ();

			m_isMiddleAdLoaded = false;

			MonoBehaviour.print("OnAdmobMiddleBannerClosed event received.");
			admobMiddleBannerView.Destroy ();
			this.InitAdmobMiddleBannerView ();
		}
		#endregion

		#region [Popup Reward]
		public void OnNoAdsPurchase()
		{
			ActivateNoAds ();
		}
		#endregion
	}
}
