/*
 * Narrows the shared LLMoPubManager ad event stream to the interstitial format. Every handler
 * drops events whose AdModule is not Interstitial and re-raises the rest on this instance's
 * matching event with the same arguments. A response sets availability to whether it succeeded,
 * and a show or an expiry clears it. Requests, clicks, hides and impression data pass through
 * without changing availability. ShowInterstitial forwards to the manager.
 */
using System;
using Modules.Advertising;
using Modules.General.Abstraction;
using UnityEngine;

namespace Modules.MoPub
{
    public class MoPubInterstitialModuleImplementor : InterstitialModuleImplementor, IEventAds
    {
        #region Events

        /// <summary>
        /// These signatures match the manager's events, and each handler passes its arguments in
        /// the same order, so subscribers get the manager's values unchanged.
        /// </summary>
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
        /// Only settable from this class or subclasses: true once an interstitial has loaded, false
        /// when it is shown or expires.
        /// </summary>
        public override bool IsInterstitialAvailable { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// Listens to the LLMoPubManager ad events; only those of the interstitial format are handled.
        /// </summary>
        public MoPubInterstitialModuleImplementor()
        {
            // These are static events, so every instance that is built adds its own handlers. Two
            // instances would each re-raise every interstitial event.
            LLMoPubManager.OnAdRequested += LLMoPubManager_OnAdRequested;
            LLMoPubManager.OnAdRespond += LLMoPubManager_OnAdRespond;
            LLMoPubManager.OnImpressionDataReceive += LLMoPubManager_OnImpressionDataReceive;
            LLMoPubManager.OnMoPubAdShow += LLMoPubManager_OnMoPubAdShow;
            LLMoPubManager.OnMoPubAdClick += LLMoPubManager_OnMoPubAdClick;
            LLMoPubManager.OnMoPubAdHide += LLMoPubManager_OnMoPubAdHide;
            LLMoPubManager.OnMoPubAdExpire += LLMoPubManager_OnMoPubAdExpire;
        }

        /// <summary>
        /// The placement name is accepted but unused.
        /// </summary>
        public override void ShowInterstitial(string placementName)
        {
            LLMoPubManager.ShowInterstitial();
        }

        private void LLMoPubManager_OnAdRequested(AdModule adModule, string adIdentifier)
        {
            // The manager raises one event for all formats; this check keeps banner and rewarded
            // video events out of this module.
            if (adModule != AdModule.Interstitial) return;

            OnAdRequested?.Invoke(adModule, adIdentifier);
        }

        /// <summary>
        /// Of the response fields, delay, result type and error text, only the result type is read
        /// here.
        /// </summary>
        private void LLMoPubManager_OnAdRespond(AdModule adModule, int delay, AdActionResultType responseResultType, string errorDescription, string adIdentifier)
        {
            if (adModule != AdModule.Interstitial) return;

            // A Success result gives true and any other result gives false, so a failed load after
            // an earlier success clears availability again.
            IsInterstitialAvailable = responseResultType == AdActionResultType.Success;
            // Availability is updated before the event is raised, so OnAdRespond handlers that
            // read IsInterstitialAvailable see the new value.
            OnAdRespond?.Invoke(adModule, delay, responseResultType, errorDescription, adIdentifier);
        }

        private void LLMoPubManager_OnImpressionDataReceive(AdModule adModule, string adModuleName, string adIdentifier, float revenue)
        {
            if (adModule != AdModule.Interstitial) return;

            OnImpressionDataReceive?.Invoke(adModule, adModuleName, adIdentifier, revenue);
        }

        private void LLMoPubManager_OnMoPubAdShow(AdModule adModule, AdActionResultType responseResultType, int delay, string errorDescription, string adIdentifier)
        {
            if (adModule != AdModule.Interstitial) return;

            // The flag is cleared whatever responseResultType is, so a failed show also leaves the
            // interstitial unavailable until the next successful response.
            IsInterstitialAvailable = false;
            OnAdShow?.Invoke(adModule, responseResultType, delay, errorDescription, adIdentifier);
        }

        private void LLMoPubManager_OnMoPubAdClick(AdModule adModule, string adIdentifier)
        {
            if (adModule != AdModule.Interstitial) return;

            OnAdClick?.Invoke(adModule, adIdentifier);
        }
        private void LLMoPubManager_OnMoPubAdHide(AdModule adModule, AdActionResultType responseResultType, string errorDescription, string adIdentifier)
        {
            if (adModule != AdModule.Interstitial) return;

            // Hiding leaves availability as it is; a show has already cleared it.
            OnAdHide?.Invoke(adModule, responseResultType, errorDescription, adIdentifier);
        }

        /// <summary>
        /// Expiry gives a delay and identifier; the interstitial is no longer available.
        /// </summary>
        private void LLMoPubManager_OnMoPubAdExpire(AdModule adModule, int delay, string adIdentifier)
        {
            if (adModule != AdModule.Interstitial) return;

            // The flag is cleared before OnAdExpire is raised, so its handlers already see the
            // interstitial as unavailable.
            IsInterstitialAvailable = false;
            OnAdExpire?.Invoke(adModule, delay, adIdentifier);
        }

        #endregion
    }
}
