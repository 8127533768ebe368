using Modules.Advertising;
using Modules.General.Abstraction;
using UnityEngine;

namespace Modules.MoPub
{
    /// <summary>
    /// Rewarded-video module for this network; handlers mirror the banner and interstitial modules.
    /// </summary>
    public class MoPubRewardedVideoModuleImplementor : RewardedVideoModuleImplementor
    {
        #region Properties

        /// <summary>
        /// Only settable from this class or subclasses; nothing shown assigns it, so it stays
        /// false.
        /// </summary>
        public override bool IsVideoAvailable { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// The placement name is ignored and the empty body never changes IsVideoAvailable.
        /// </summary>
        public override void ShowVideo(string placementName)
        {

        }

        private void LLMoPubManager_OnAdRequested(AdModule adModule, string adIdentifier)
        {
        }

        private void LLMoPubManager_OnAdRespond(AdModule adModule, int delay, AdActionResultType responseResultType, string errorDescription, string adIdentifier)
        {

        }

        /// <summary>
        /// Impression JSON and revenue are received but neither is stored.
        /// </summary>
        private void LLMoPubManager_OnImpressionDataReceive(AdModule adModule, string impressionJsonData, string adIdentifier, float revenue)
        {

        }

        private void LLMoPubManager_OnMoPubAdShow(AdModule adModule, AdActionResultType responseResultType, int delay, string errorDescription, string adIdentifier)
        {

        }

        private void LLMoPubManager_OnMoPubAdClick(AdModule adModule, string adIdentifier)
        {

        }
        /// <summary>
        /// Hide reports a result type and error text; neither is read.
        /// </summary>
        private void LLMoPubManager_OnMoPubAdHide(AdModule adModule, AdActionResultType responseResultType, string errorDescription, string adIdentifier)
        {

        }

        private void LLMoPubManager_OnMoPubAdExpire(AdModule adModule, int delay, string adIdentifier)
        {

        }

        #endregion
    }
}
