/*
 * Holds the A/B-test values for MoPub as one IAbTestData object. These are the ad unit ids for
 * each ad format, the app ids and keys for each network adapter, a smart-banner toggle and a
 * nested MoPubSettings.
 */
using Modules.General.Abstraction;
using UnityEngine;
using UnityEngine.Serialization;

namespace Modules.MoPub
{
    /// <summary>
    /// Name for each field should be the same as key on analytics dashboard
    /// </summary>
    public class MoPubAbTestKeysData : IAbTestData
    {
        public bool isSmartBannerEnabled;

        public string moPubRewardedVideoModuleId;
        public string moPubInterstitialModuleId;
        public string moPubBannerModuleId;

        public string adColonyMoPubAdapterAppId;
        /// <summary>
        /// Holds every zone id for the AdColony adapter, so it is an array rather than a single id.
        /// </summary>
        public string[] adColonyMoPubAdapterAllZoneIds;

        public string adMobMoPubAdapterApplicationId;
        public bool adMobMoPubAdapterNpa;

        public string applovinMoPubAdapterSdkKey;

        public string chartboostMoPubAdapterAppId;
        public string chartboostMoPubAdapterAppSignature;

        public string ironSourceMoPubAdapterApplicationKey;

        public string tencentMoPubAdapterAppId;

        public string unityAdsMoPubAdapterGameId;

        public string vungleMoPubAdapterAppId;

        public string pangleMoPubAdapterAppId;

        public string mintegralMoPubAdapterAppId;
        public string mintegralMoPubAdapterAppKey;

        public string fyberMoPubAdapterAppId;

        public string ColonyClassName;
        public string GdtClassName;

        /// <summary>
        /// Holds the nested MoPub configuration that travels with the test values. Like the other
        /// reference fields, it stays null unless something assigns it.
        /// </summary>
        public MoPubSettings moPubSettings;
    }
}
