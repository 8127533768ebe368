using System;
using System.Collections.Generic;
using Modules.Advertising;
using Modules.General.Abstraction;
using Modules.General.ServicesInitialization;
using UnityEngine;

namespace Modules.MoPub
{
    /// <summary>
    /// Registers as both the advertising service and an initializable service, so one instance
    /// serves show/hide calls and initialization.
    /// </summary>
    public class MoPubAdvertisingServiceImplementor : IAdvertisingService, IInitializable
    {
        #region Events

        /// <summary>
        /// No shown code raises this event, so subscribers receive no initialization status from
        /// this class.
        /// </summary>
        public event Action<IInitializable, InitializationStatus> OnServiceInitialized;

        #endregion

        #region Fields

        private MoPubSettings moPubSettings;
        private MoPubAbTestKeysData moPubAbTestKeysData;

        #endregion

        #region Properties

        /// <summary>
        /// Always false, so callers treat initialization as synchronous.
        /// </summary>
        public bool IsAsyncInitializationEnabled => false;
        /// <summary>
        /// Always true, so no platform is excluded.
        /// </summary>
        public bool IsSupportedByCurrentPlatform => true;
        public string ServiceName => "MoPub";
        /// <summary>
        /// Starts as an empty list rather than null, and only this class can replace it, so callers
        /// may iterate it at any time.
        /// </summary>
        public List<IEventAds> SupportedAdsModules { get; private set; } = new List<IEventAds>();

        #endregion

        #region IInitializable

        /// <summary>
        /// Has no body, so any call order of PreInitialize, SetUserConsent and Initialize gives the
        /// same result.
        /// </summary>
        public void PreInitialize()
        {
        }

        public void SetUserConsent(bool isConsentAvailable)
        {
        }

        public void Initialize()
        {
        }
        #endregion

        #region IAdvertisingService
        public void ShowVideo()
        {
        }

        public void ShowInterstitial()
        {
        }

        public void ShowBanner()
        {
        }

        public void HideBanner()
        {
        }
        #endregion

        private void UpdateSupportedAdsModules()
        {
        }

        /// <summary>
        /// Handler signature for consent status changes; no shown code subscribes it.
        /// </summary>
        private void LLMoPubManager_OnUserConsentStatusChange(bool isConsentAvailable, AdActionResultType responseResultType, string errorDescription)
        {
        }
    }
}
