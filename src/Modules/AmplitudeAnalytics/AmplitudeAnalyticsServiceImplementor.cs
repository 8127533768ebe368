/*
 * Adapts the Amplitude module to the general analytics-service interface. Initialize loads the
 * settings singleton, subscribes to AmplitudeManager.OnInitialize and starts the manager, which
 * raises that event synchronously before returning. The handler marks the service initialized,
 * applies any buffered user ID and reports success. SetDeviceId buffers its ID until that point,
 * and a later consent grant replays the handler.
 */
using Modules.General.Abstraction;
using Modules.General.ServicesInitialization;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Modules.AmplitudeAnalytics
{
    public class AmplitudeAnalyticsServiceImplementor : IAnalyticsService
    {
        public event Action<IInitializable, InitializationStatus> OnServiceInitialized;
        public bool IsAsyncInitializationEnabled => false;
        public bool IsAsyncWorkAvailable => false;
        private AmplitudeSettings settings;
        private bool isInitialized = false;
        /// <summary>
        /// Holds an ID passed to SetDeviceId before initialization. It is set only while
        /// uninitialized, so later IDs never overwrite it.
        /// </summary>
        private string savedDeviceId;

        public void PreInitialize()
        {
        }

        public void SetUserConsent(bool isConsentAvailable)
        {
            AmplitudeManager.SetUserConsent(isConsentAvailable);

            // Granting consent after initialization reruns the handler. That reapplies the
            // buffered pre-initialization ID, if any, and raises OnServiceInitialized again.
            // Revoking consent only forwards the opt-out.
            if (isInitialized && isConsentAvailable)
            {
                AmplitudeManager_OnInitialize();
            }
        }

        public void Initialize()
        {
            settings = AmplitudeSettings.Instance;
            // With no settings asset nothing is subscribed, so OnServiceInitialized is never
            // raised.
            if (settings != null)
            {
                // The subscription must precede AmplitudeManager.Initialize, because the event
                // fires inside that call. Each call to Initialize adds another handler.
                AmplitudeManager.OnInitialize += AmplitudeManager_OnInitialize;
                AmplitudeManager.Initialize(settings);
            }
        }

        /// <summary>
        /// Values are cast to object only to match the manager's signature; a null dictionary
        /// stays null rather than becoming empty.
        /// </summary>
        public void SendEvent(string eventName, Dictionary<string, string> parameters = null)
        {
            Dictionary<string, object> eventParameters = null;

            if (parameters != null)
            {
                eventParameters = parameters.ToDictionary(pair => pair.Key, pair => (object) pair.Value);
            }

            AmplitudeManager.LogEvent(eventName, eventParameters);
        }

        public void SetUserProperty(string propertyName, string propertyValue)
        {
            AmplitudeManager.SetUserProperty(propertyName, propertyValue);
        }

        public void SetDeviceId(string userId)
        {
            // Once initialized, the ID goes straight to the manager and the buffer is left
            // unchanged.
            if (isInitialized)
            {
                AmplitudeManager.SetUserId(userId);
                return;
            }

            savedDeviceId = userId;
        }

        private void AmplitudeManager_OnInitialize()
        {
            isInitialized = true;
            if (savedDeviceId != null)
            {
                AmplitudeManager.SetUserId(savedDeviceId);
            }

            OnServiceInitialized?.Invoke(this, InitializationStatus.Success);
        }
    }
}
