/*
 * Holds an AppLovin SDK key in a Unity-serialized field and hands it to the MoPub layer under the
 * "sdkKey" key, with "applovin" as the configuration class name and a delay of 10.
 */
using Modules.General.Abstraction;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.MoPub
{
    [Serializable]
    public class ApplovinMoPubAdapter : MoPubAdapter
    {
        public string SdkKey => sdkKey;
        [SerializeField] private string sdkKey;

        public ApplovinMoPubAdapter(string sdkKey)
        {
            this.sdkKey = sdkKey;
        }

        public override string GetAdapterConfigurationClassName()
        {
            return "applovin";
        }

        protected override AdModule AdapterModule => AdModule.ApplovinMax;

        internal override Dictionary<string, object> AdapterDictionaryInfo
        {
            get
            {
                // A new dictionary is built on every read, so changes a caller makes to it never
                // reach the adapter.
                return new Dictionary<string, object>
                {
                    {"sdkKey", sdkKey}
                };
            }
        }

        public override int RequiredMoPubInitializationDelay => 10;
    }
}
