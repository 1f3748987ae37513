/*
 * Defines an ad loader client: callers subscribe to the load-failure and
 * custom-native-template-loaded events, then call LoadAd with a request.
 */
using System;

using GoogleMobileAds.Api;


namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
