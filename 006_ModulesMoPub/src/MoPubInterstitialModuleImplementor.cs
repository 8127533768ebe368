using Modules.Advertising;
using Modules.General.Abstraction;
using UnityEngine;

namespace Modules.MoPub
{
    /// <summary>
    /// Interstitial module for this network; handlers take the same event arguments as the banner
    /// module.
    /// </summary>
    public class MoPubInterstitialModuleImplementor : InterstitialModuleImplementor
    {
        #region Properties

        /// <summary>
        /// Only settable from this class or subclasses; nothing shown assigns it, so it stays
        /// false.
        /// </summary>
        public override bool IsInterstitialAvailable { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// The placement name is accepted but unused, and the empty body never changes
        /// IsInterstitialAvailable.
        /// </summary>
        public override void ShowInterstitial(string placementName)
        {

        }

        private void LLMoPubManager_OnAdRequested(AdModule adModule, string adIdentifier)
        {
        }

        /// <summary>
        /// None of the response fields, delay, result type or error text, is read here.
        /// </summary>
        private void LLMoPubManager_OnAdRespond(AdModule adModule, int delay, AdActionResultType responseResultType, string errorDescription, string adIdentifier)
        {

        }

        private void LLMoPubManager_OnImpressionDataReceive(AdModule adModule, string impressionJsonData, string adIdentifier, float revenue)
        {

        }

        private void LLMoPubManager_OnMoPubAdShow(AdModule adModule, AdActionResultType responseResultType, int delay, string errorDescription, string adIdentifier)
        {

        }

        private void LLMoPubManager_OnMoPubAdClick(AdModule adModule, string adIdentifier)
        {

        }
        private void LLMoPubManager_OnMoPubAdHide(AdModule adModule, AdActionResultType responseResultType, string errorDescription, string adIdentifier)
        {

        }

        /// <summary>
        /// Expiry gives a delay and identifier; availability is left as is.
        /// </summary>
        private void LLMoPubManager_OnMoPubAdExpire(AdModule adModule, int delay, string adIdentifier)
        {

        }

        #endregion
    }
}
