/*
 * Stores the Amplitude configuration as a ScriptableSingleton asset created from the Unity asset
 * menu. AmplitudeAnalyticsServiceImplementor reads its Instance, and the SDK-backed module passes
 * ApiKey unchanged to the Amplitude init call.
 */
using System;
using Modules.General.HelperClasses;
using UnityEngine;

namespace Modules.AmplitudeAnalytics
{
    [CreateAssetMenu(menuName = "Modules/" + nameof(AmplitudeAnalytics) + "/" + nameof(AmplitudeSettings))]
    public class AmplitudeSettings : ScriptableSingleton<AmplitudeSettings>
    {
        [Serializable]
        public struct DefaultValueStruct
        {
            public string key;
            [TextArea] public string value;
            public string description;
        }

        [Header("Main")]
        [SerializeField]
        private bool shouldSendGameAnalytics = true;
        public bool ShouldSendGameAnalytics => shouldSendGameAnalytics;

        [Header("Amplitude Settings")]
        [SerializeField]
        private string apiKey = String.Empty;
        public string ApiKey => apiKey;
    }
}
