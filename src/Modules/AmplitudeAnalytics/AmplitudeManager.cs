/*
 * Keeps a static registry of Amplitude modules keyed by Type and exposes static forwarding calls.
 * Initialize registers a no-op module under its own type and the SDK-backed module under the
 * IAmplitudeAnalytics key. It then initializes them in ascending priority and raises OnInitialize.
 * Each forwarding method targets only the IAmplitudeAnalytics entry, and calls made before
 * Initialize are silently dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Modules.AmplitudeAnalytics
{
    public static class AmplitudeManager
    {
        public static event Action OnInitialize;
        private static readonly Dictionary<Type, IAmplitudeAnalytics> AmplitudeModules =
            new Dictionary<Type, IAmplitudeAnalytics>();
        private static bool isConsentSpecified;

        public static void SetUserConsent(bool isConsentAvailable)
        {
            // Before Initialize there is no module, so consent is discarded rather than stored for
            // later.
            if (AmplitudeModules.ContainsKey(typeof(IAmplitudeAnalytics)))
            {
                AmplitudeModules[typeof(IAmplitudeAnalytics)].SetUserConsent(isConsentAvailable);
                isConsentSpecified = true;
            }
        }

        public static void Initialize(AmplitudeSettings settings = null)
        {
            // Indexer assignment replaces existing entries, so calling Initialize again swaps in
            // new instances instead of throwing on duplicate keys.
            AmplitudeModules[typeof(AmplitudeAnalyticsAttribution)] = new AmplitudeAnalyticsAttribution();
            AmplitudeModules[typeof(IAmplitudeAnalytics)] = new AmplitudeAnalyticsImplementation();
            // Modules are registered even when settings is null; in that case none are initialized
            // and OnInitialize is not raised.
            if (settings != null)
            {
                // Both modules report priority 0, so the sort leaves their relative order
                // unspecified.
                var modules = AmplitudeModules.Values.ToList();
                modules.Sort((left, right) =>
                    left.InitializationPriority.CompareTo(right.InitializationPriority));
                foreach (var module in modules)
                {
                    module.Initialize(settings);
                }

                // This is raised synchronously after every module's Initialize has returned.
                // Subscribers such as AmplitudeAnalyticsServiceImplementor must attach before
                // calling Initialize.
                OnInitialize?.Invoke();
            }
            else
            {
                Debug.LogError($"{nameof(settings)} can't be null!");
            }
        }

        public static void LogEvent(string eventName, IDictionary<string, object> parameters = null)
        {
            if (AmplitudeModules.ContainsKey(typeof(IAmplitudeAnalytics)))
            {
                AmplitudeModules[typeof(IAmplitudeAnalytics)].LogEvent(eventName, parameters);
            }
        }

        public static void LogRevenue(string productId, int quantity, double price)
        {
            if (AmplitudeModules.ContainsKey(typeof(IAmplitudeAnalytics)))
            {
                AmplitudeModules[typeof(IAmplitudeAnalytics)].LogRevenue(productId, quantity, price);
            }
        }

        public static void SetUserProperty(string propertyName, string propertyValue)
        {
            if (AmplitudeModules.ContainsKey(typeof(IAmplitudeAnalytics)))
            {
                AmplitudeModules[typeof(IAmplitudeAnalytics)].SetUserProperty(propertyName, propertyValue);
            }
        }

        public static void SetUserId(string userId)
        {
            if (AmplitudeModules.ContainsKey(typeof(IAmplitudeAnalytics)))
            {
                AmplitudeModules[typeof(IAmplitudeAnalytics)].SetUserId(userId);
            }
        }

        private static T GetModule<T>()
            where T : class, IAmplitudeModule
        {
            foreach (var module in AmplitudeModules.Values)
            {
                if (module is T expectedModule)
                {
                    return expectedModule;
                }
            }

            return null;
        }
    }
}
