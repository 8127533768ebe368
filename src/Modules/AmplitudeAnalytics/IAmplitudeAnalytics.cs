/*
 * Defines the operations AmplitudeManager forwards to whichever module is stored under this
 * interface's own type key. Priority and initialization come from IAmplitudeModule.
 */
using System.Collections;
using System.Collections.Generic;

namespace Modules.AmplitudeAnalytics
{
    internal interface IAmplitudeAnalytics : IAmplitudeModule
    {
        void SetUserConsent(bool isConsentAvailable);
        void LogEvent(string eventName, IDictionary<string, object> parameters = null);
        void LogRevenue(string productId, int quantity, double price);
        void SetUserProperty(string propertyName, string propertyValue);
        void SetUserId(string userId);
    }
}
