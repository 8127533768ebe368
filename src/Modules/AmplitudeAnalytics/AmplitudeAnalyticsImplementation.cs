/*
 * Wraps the Amplitude SDK singleton. Initialize fetches the instance and starts it with the
 * configured API key, and every other member passes its arguments straight to the matching SDK
 * call.
 */
using AmplitudeSDK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.AmplitudeAnalytics
{
    internal class AmplitudeAnalyticsImplementation : IAmplitudeAnalytics
    {
        /// <summary>
        /// This stays null until Initialize runs, so every other member requires Initialize to have
        /// been called first.
        /// </summary>
        private Amplitude amplitude;

        public int InitializationPriority => 0;

        public void Initialize(AmplitudeSettings settings = null)
        {
            amplitude = Amplitude.getInstance();
            // This dereferences settings without a check. AmplitudeManager only calls it when
            // settings is non-null.
            amplitude.init(settings.ApiKey);
        }

        /// <summary>
        /// Without consent the SDK opts out of tracking.
        /// </summary>
        public void SetUserConsent(bool isConsentAvailable)
        {
            amplitude.setOptOut(!isConsentAvailable);
        }

        public void LogEvent(string eventName, IDictionary<string, object> parameters = null)
        {
            amplitude.logEvent(eventName, parameters);
        }

        public void LogRevenue(string productId, int quantity, double price)
        {
            amplitude.logRevenue(productId, quantity, price);
        }

        public void SetUserProperty(string propertyName, string propertyValue)
        {
            amplitude.setUserProperty(propertyName, propertyValue);
        }

        public void SetUserId(string userId)
        {
            amplitude.setUserId(userId);
        }
    }
}
