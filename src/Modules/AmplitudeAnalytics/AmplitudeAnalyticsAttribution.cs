/*
 * Implements every analytics member with an empty body. AmplitudeManager registers it under its
 * own type, but the forwarding calls only look up the IAmplitudeAnalytics key, so in practice this
 * module only receives Initialize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.AmplitudeAnalytics
{
    internal class AmplitudeAnalyticsAttribution : IAmplitudeAnalytics
    {
        /// <summary>
        /// Zero is the same priority as AmplitudeAnalyticsImplementation. List.Sort is not stable,
        /// so which of the two initializes first is not fixed.
        /// </summary>
        public int InitializationPriority => 0;

        public void Initialize(AmplitudeSettings settings = null)
        {
        }

        public void SetUserConsent(bool isConsentAvailable)
        {
        }

        public void LogEvent(string eventName, IDictionary<string, object> parameters = null)
        {
        }

        public void LogRevenue(string productId, int quantity, double price)
        {
        }

        public void SetUserProperty(string propertyName, string propertyValue)
        {
        }

        public void SetScreenName(string screenName, string screenClass)
        {
        }

        public void SetUserId(string userId)
        {
        }
    }
}
