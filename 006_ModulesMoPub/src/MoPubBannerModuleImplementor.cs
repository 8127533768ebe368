using Modules.Advertising;
using Modules.General.Abstraction;
using UnityEngine;

namespace Modules.MoPub
{
    /// <summary>
    /// Banner module for this network; each handler below receives the AdModule and ad identifier
    /// of the event it reports.
    /// </summary>
    public class MoPubBannerModuleImplementor : BannerModuleImplementor
    {
        #region Properties

        /// <summary>
        /// Only this class or subclasses can set it; the shown code never does, so it keeps the
        /// default false.
        /// </summary>
        public override bool IsBannerAvailable { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// Takes a placement name, but with an empty body it neither shows a banner nor changes
        /// IsBannerAvailable.
        /// </summary>
        public override void ShowBanner(string placementName)
        {

        }

        public override void HideBanner()
        {

        }

        private void LLMoPubManager_OnAdRequested(AdModule adModule, string adIdentifier)
        {
        }

        /// <summary>
        /// delay, responseResultType and errorDescription arrive with the response; none of them is
        /// read here.
        /// </summary>
        private void LLMoPubManager_OnAdRespond(AdModule adModule, int delay, AdActionResultType responseResultType, string errorDescription, string adIdentifier)
        {

        }

        /// <summary>
        /// revenue is a float passed alongside the raw impression JSON; neither is stored.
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
        private void LLMoPubManager_OnMoPubAdHide(AdModule adModule, AdActionResultType responseResultType, string errorDescription, string adIdentifier)
        {

        }

        /// <summary>
        /// Expiry carries a delay value; nothing here marks the banner unavailable.
        /// </summary>
        private void LLMoPubManager_OnMoPubAdExpire(AdModule adModule, int delay, string adIdentifier)
        {

        }

        #endregion
    }
}
