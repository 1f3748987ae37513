/*
 * Lists native ad formats; only a custom template exists, valued 0.
 */
using UnityEngine;
using GoogleMobileAds.Common;

// @cond ALL
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0
    }
}
// @endcond
