// Stand-in for the Amplitude analytics SDK (AmplitudeSDK.Amplitude): one instance that prints each call it gets,
// with its values, instead of sending them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AmplitudeSDK
{
    public class Amplitude
    {
        private static Amplitude instance;

        public static Amplitude getInstance()
        {
            return instance ??= new Amplitude();
        }

        public void init(string apiKey) => Print($"init {apiKey}");

        public void logEvent(string eventType, IDictionary<string, object> eventProperties) =>
            Print($"logEvent {eventType}" + (eventProperties == null ? string.Empty
                : " {" + string.Join(", ", eventProperties.Select(p => $"{p.Key}: {p.Value}")) + "}"));

        public void logRevenue(string productId, int quantity, double price) => Print($"logRevenue {productId} {quantity} {price}");

        public void setUserProperty(string property, string value) => Print($"setUserProperty {property} {value}");

        public void setUserId(string userId) => Print($"setUserId {userId}");

        /// <summary>
        /// Opting out only prints here. In the Amplitude SDK it stops later events from being
        /// tracked.
        /// </summary>
        public void setOptOut(bool enabled) => Print($"setOptOut {enabled}");

        private static void Print(string call) => Console.WriteLine("Amplitude." + call);
    }
}
