using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The Android gender values in MobileAds. Used for specifying a user's
    /// gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender is unknown.
        /// </summary>
        Unknown,
        
        /// <summary>
        /// User is male.
        /// </summary>
        Male,
        
        /// <summary>
        /// User is female.
        /// </summary>
        Female
    };
}
