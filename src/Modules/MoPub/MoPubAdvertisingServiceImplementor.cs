/*
 * Exposes the LLMoPubManager static API as an advertising service and reports when it has started.
 * Initialize hands the A/B test keys data to LLMoPubSettings and reads the settings back. It then
 * builds the banner, interstitial and rewarded video modules, subscribes to the consent status
 * report and starts the manager. The initialization result arrives later through that report,
 * mapped to Success or Failed. The show and hide calls forward to the manager without keeping any
 * state.
 */
using System;
using System.Collections.Generic;
using Modules.Advertising;
using Modules.General.Abstraction;
using Modules.General.ServicesInitialization;
using UnityEngine;

namespace Modules.MoPub
{
    public class MoPubAdvertisingServiceImplementor : IAdvertisingService, IInitializable
    {
        #region Events

        /// <summary>
        /// Raised when the SDK reports the consent status after it has started.
        /// </summary>
        public event Action<IInitializable, InitializationStatus> OnServiceInitialized;

        #endregion

        /// <summary>
        /// The keys data defaults to null and is only stored here; Initialize passes it to
        /// LLMoPubSettings as it is, null included.
        /// </summary>
        public MoPubAdvertisingServiceImplementor(MoPubAbTestKeysData moPubAbTestKeysData = null)
        {
            this.moPubAbTestKeysData = moPubAbTestKeysData;
        }

        #region Fields

        /// <summary>
        /// Stays null until Initialize reads it from LLMoPubSettings.
        /// </summary>
        private MoPubSettings moPubSettings;
        private MoPubAbTestKeysData moPubAbTestKeysData;

        #endregion

        #region Properties

        public bool IsAsyncInitializationEnabled => false;
        public bool IsSupportedByCurrentPlatform => true;
        public string ServiceName => "MoPub";
        /// <summary>
        /// Empty until Initialize runs; Initialize replaces the list rather than adding to it.
        /// </summary>
        public List<IEventAds> SupportedAdsModules { get; private set; } = new List<IEventAds>();

        #endregion

        #region IInitializable

        public void PreInitialize()
        {
        }

        public void SetUserConsent(bool isConsentAvailable)
        {
            LLMoPubManager.SetUserConsent(isConsentAvailable);
        }

        public void Initialize()
        {
            // The keys data is set before GetMoPubSettings is called on the next line.
            LLMoPubSettings.SetAbTestKeysData(moPubAbTestKeysData);
            moPubSettings = LLMoPubSettings.GetMoPubSettings();
            // The modules are built before the manager starts, so their constructors are already
            // subscribed to its ad events.
            UpdateSupportedAdsModules();

            // Subscribed before LLMoPubManager.Initialize, so a report raised during startup still
            // reaches the handler.
            LLMoPubManager.OnUserConsentStatusChange += LLMoPubManager_OnUserConsentStatusChange;
            LLMoPubManager.Initialize(moPubSettings);
        }
        #endregion

        #region IAdvertisingService
        public void ShowVideo()
        {
            LLMoPubManager.ShowVideo();
        }

        public void ShowInterstitial()
        {
            LLMoPubManager.ShowInterstitial();
        }

        public void ShowBanner()
        {
            LLMoPubManager.ShowBanner();
        }

        public void HideBanner()
        {
            LLMoPubManager.HideBanner();
        }
        #endregion

        private void UpdateSupportedAdsModules()
        {
            SupportedAdsModules = new List<IEventAds>
            {
                new MoPubBannerModuleImplementor(),
                new MoPubInterstitialModuleImplementor(),
                new MoPubRewardedVideoModuleImplementor()
            };
        }

        /// <summary>
        /// The SDK reports the consent status once it has started, so the service counts as
        /// initialized when the report succeeds.
        /// </summary>
        private void LLMoPubManager_OnUserConsentStatusChange(bool isConsentConfirmed, AdActionResultType responseResultType, string errorDescription)
        {
            // isConsentConfirmed and errorDescription are not read; any result other than Success
            // reports Failed.
            OnServiceInitialized?.Invoke(this, responseResultType == AdActionResultType.Success ? InitializationStatus.Success : InitializationStatus.Failed);
        }
    }
}
