using System;
using Modules.Advertising;
using Modules.General.Abstraction;
using UnityEngine;

namespace Modules.MoPub
{
    /// <summary>
    /// Banner module for this network; each handler below receives the AdModule and ad identifier
    /// of the event it reports.
    /// </summary>
    public class MoPubBannerModuleImplementor : BannerModuleImplementor, IEventAds
    {
        #region Events

        public event Action<AdModule, string> OnAdRequested;
        public event Action<AdModule, int, AdActionResultType, string, string> OnAdRespond;
        public event Action<AdModule, AdActionResultType, int, string, string> OnAdShow;
        public event Action<AdModule, AdActionResultType, string, string> OnAdHide;
        public event Action<AdModule, string> OnAdClick;
        public event Action<AdModule, int, string> OnAdExpire;
        public event Action<AdModule, string, string, float> OnImpressionDataReceive;

        #endregion

        #region Properties

        /// <summary>
        /// Only this class or subclasses can set it: true once a banner has loaded, false when it
        /// is shown or expires.
        /// </summary>
        public override bool IsBannerAvailable { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// Listens to the LLMoPubManager ad events; only those of the banner format are handled.
        /// </summary>
        public MoPubBannerModuleImplementor()
        {
            LLMoPubManager.OnAdRequested += LLMoPubManager_OnAdRequested;
            LLMoPubManager.OnAdRespond += LLMoPubManager_OnAdRespond;
            LLMoPubManager.OnImpressionDataReceive += LLMoPubManager_OnImpressionDataReceive;
            LLMoPubManager.OnMoPubAdShow += LLMoPubManager_OnMoPubAdShow;
            LLMoPubManager.OnMoPubAdClick += LLMoPubManager_OnMoPubAdClick;
            LLMoPubManager.OnMoPubAdHide += LLMoPubManager_OnMoPubAdHide;
            LLMoPubManager.OnMoPubAdExpire += LLMoPubManager_OnMoPubAdExpire;
        }

        /// <summary>
        /// Takes a placement name, but LLMoPubManager shows the banner without it.
        /// </summary>
        public override void ShowBanner(string placementName)
        {
            LLMoPubManager.ShowBanner();
        }

        public override void HideBanner()
        {
            LLMoPubManager.HideBanner();
        }

        private void LLMoPubManager_OnAdRequested(AdModule adModule, string adIdentifier)
        {
            if (adModule != AdModule.Banner) return;

            OnAdRequested?.Invoke(adModule, adIdentifier);
        }

        /// <summary>
        /// delay, responseResultType and errorDescription arrive with the response; only a successful
        /// response makes the banner available.
        /// </summary>
        private void LLMoPubManager_OnAdRespond(AdModule adModule, int delay, AdActionResultType responseResultType, string errorDescription, string adIdentifier)
        {
            if (adModule != AdModule.Banner) return;

            IsBannerAvailable = responseResultType == AdActionResultType.Success;
            OnAdRespond?.Invoke(adModule, delay, responseResultType, errorDescription, adIdentifier);
        }

        /// <summary>
        /// revenue is a float passed alongside the ad module's name; neither is stored, both are
        /// passed on.
        /// </summary>
        private void LLMoPubManager_OnImpressionDataReceive(AdModule adModule, string adModuleName, string adIdentifier, float revenue)
        {
            if (adModule != AdModule.Banner) return;

            OnImpressionDataReceive?.Invoke(adModule, adModuleName, adIdentifier, revenue);
        }

        private void LLMoPubManager_OnMoPubAdShow(AdModule adModule, AdActionResultType responseResultType, int delay, string errorDescription, string adIdentifier)
        {
            if (adModule != AdModule.Banner) return;

            IsBannerAvailable = false;
            OnAdShow?.Invoke(adModule, responseResultType, delay, errorDescription, adIdentifier);
        }

        private void LLMoPubManager_OnMoPubAdClick(AdModule adModule, string adIdentifier)
        {
            if (adModule != AdModule.Banner) return;

            OnAdClick?.Invoke(adModule, adIdentifier);
        }
        private void LLMoPubManager_OnMoPubAdHide(AdModule adModule, AdActionResultType responseResultType, string errorDescription, string adIdentifier)
        {
            if (adModule != AdModule.Banner) return;

            OnAdHide?.Invoke(adModule, responseResultType, errorDescription, adIdentifier);
        }

        /// <summary>
        /// Expiry carries a delay value; the banner is no longer available.
        /// </summary>
        private void LLMoPubManager_OnMoPubAdExpire(AdModule adModule, int delay, string adIdentifier)
        {
            if (adModule != AdModule.Banner) return;

            IsBannerAvailable = false;
            OnAdExpire?.Invoke(adModule, delay, adIdentifier);
        }

        #endregion
    }
}
