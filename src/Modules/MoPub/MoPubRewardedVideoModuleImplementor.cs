/*
 * Narrows the shared LLMoPubManager ad event stream to the rewarded video format. Each handler
 * returns early unless AdModule is RewardedVideo, and otherwise re-raises the event on this
 * instance with its arguments unchanged. IsVideoAvailable follows the video's lifecycle: a
 * response sets it to whether the load succeeded, and a show or an expiry sets it to false. The
 * other events leave it alone. ShowVideo forwards to the manager.
 */
using System;
using Modules.Advertising;
using Modules.General.Abstraction;
using UnityEngine;

namespace Modules.MoPub
{
    public class MoPubRewardedVideoModuleImplementor : RewardedVideoModuleImplementor, IEventAds
    {
        #region Events

        /// <summary>
        /// Each event has the same parameter list as its LLMoPubManager counterpart, so values are
        /// passed through in order.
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
        /// Only settable from this class or subclasses: true once a video has loaded, false when it
        /// is shown or expires.
        /// </summary>
        public override bool IsVideoAvailable { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// Listens to the LLMoPubManager ad events; only those of the rewarded video format are handled.
        /// </summary>
        public MoPubRewardedVideoModuleImplementor()
        {
            // The constructor subscribes to static events and nothing here removes those handlers.
            // Every instance built keeps receiving and re-raising rewarded video events.
            LLMoPubManager.OnAdRequested += LLMoPubManager_OnAdRequested;
            LLMoPubManager.OnAdRespond += LLMoPubManager_OnAdRespond;
            LLMoPubManager.OnImpressionDataReceive += LLMoPubManager_OnImpressionDataReceive;
            LLMoPubManager.OnMoPubAdShow += LLMoPubManager_OnMoPubAdShow;
            LLMoPubManager.OnMoPubAdClick += LLMoPubManager_OnMoPubAdClick;
            LLMoPubManager.OnMoPubAdHide += LLMoPubManager_OnMoPubAdHide;
            LLMoPubManager.OnMoPubAdExpire += LLMoPubManager_OnMoPubAdExpire;
        }

        /// <summary>
        /// The placement name is ignored.
        /// </summary>
        public override void ShowVideo(string placementName)
        {
            LLMoPubManager.ShowVideo();
        }

        private void LLMoPubManager_OnAdRequested(AdModule adModule, string adIdentifier)
        {
            // Without this check, banner and interstitial events from the shared manager would be
            // re-raised as rewarded video events.
            if (adModule != AdModule.RewardedVideo) return;

            OnAdRequested?.Invoke(adModule, adIdentifier);
        }

        private void LLMoPubManager_OnAdRespond(AdModule adModule, int delay, AdActionResultType responseResultType, string errorDescription, string adIdentifier)
        {
            if (adModule != AdModule.RewardedVideo) return;

            // For example, Success makes the video available, and a later failed response makes it
            // unavailable again.
            IsVideoAvailable = responseResultType == AdActionResultType.Success;
            // The flag is set first, so OnAdRespond handlers already see the updated availability.
            OnAdRespond?.Invoke(adModule, delay, responseResultType, errorDescription, adIdentifier);
        }

        /// <summary>
        /// The ad module's name and revenue are received and passed on, but neither is stored.
        /// </summary>
        private void LLMoPubManager_OnImpressionDataReceive(AdModule adModule, string adModuleName, string adIdentifier, float revenue)
        {
            if (adModule != AdModule.RewardedVideo) return;

            OnImpressionDataReceive?.Invoke(adModule, adModuleName, adIdentifier, revenue);
        }

        private void LLMoPubManager_OnMoPubAdShow(AdModule adModule, AdActionResultType responseResultType, int delay, string errorDescription, string adIdentifier)
        {
            if (adModule != AdModule.RewardedVideo) return;

            // The flag is cleared even when responseResultType reports a failed show, so a video
            // is not reported as available again until a new successful response.
            IsVideoAvailable = false;
            OnAdShow?.Invoke(adModule, responseResultType, delay, errorDescription, adIdentifier);
        }

        private void LLMoPubManager_OnMoPubAdClick(AdModule adModule, string adIdentifier)
        {
            if (adModule != AdModule.RewardedVideo) return;

            // Clicks only pass through; availability is not changed.
            OnAdClick?.Invoke(adModule, adIdentifier);
        }
        /// <summary>
        /// Hide reports a result type and error text; both are passed on.
        /// </summary>
        private void LLMoPubManager_OnMoPubAdHide(AdModule adModule, AdActionResultType responseResultType, string errorDescription, string adIdentifier)
        {
            if (adModule != AdModule.RewardedVideo) return;

            OnAdHide?.Invoke(adModule, responseResultType, errorDescription, adIdentifier);
        }

        private void LLMoPubManager_OnMoPubAdExpire(AdModule adModule, int delay, string adIdentifier)
        {
            if (adModule != AdModule.RewardedVideo) return;

            // The flag is cleared before OnAdExpire is raised, so its handlers see no video
            // available.
            IsVideoAvailable = false;
            OnAdExpire?.Invoke(adModule, delay, adIdentifier);
        }

        #endregion
    }
}
