/*
 * Describes the AdColony network for MoPub mediation. It keeps an app id and zone ids in fields
 * that Unity can serialize, and reports them as a key-value dictionary. It names the configuration
 * class, taking an A/B-test value when one is set and the built-in name otherwise.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Modules.General.Abstraction;

namespace Modules.MoPub
{
    [Serializable]
    public class AdColonyMoPubAdapter : MoPubAdapter
    {
        [SerializeField] private string appId;
        [SerializeField] private string[] allZoneIds;
        
        private string AppId => appId;
        private string[] AllZoneIds => allZoneIds; 

        /// <summary>
        /// With this constructor allZoneIds stays null, so the dictionary holds null under
        /// "allZoneIds".
        /// </summary>
        public AdColonyMoPubAdapter(string appId)
        {
            this.appId = appId;
        }

        public AdColonyMoPubAdapter(string appId, string[] allZoneIds)
        {
            this.appId = appId;
            this.allZoneIds = allZoneIds;
        }

        /// <summary>
        /// If AbTestKeysData is null, the ?. passes null, and GetValidKey falls back to the default
        /// name.
        /// </summary>
        public override string GetAdapterConfigurationClassName() => GetValidKey(
            AbTestKeysData?.ColonyClassName, "com.mopub.mobileads.ColonyAdapterConfiguration");

        protected override AdModule AdapterModule => AdModule.Colony;

        internal override Dictionary<string, object> AdapterDictionaryInfo
        {
            get
            {
                // Each read builds a new dictionary.
                var adapterDictionaryInfo = new Dictionary<string, object>();
                adapterDictionaryInfo["appId"] = AppId;
                adapterDictionaryInfo["allZoneIds"] = AllZoneIds;
                return adapterDictionaryInfo;
            }
        }

        /// <summary>
        /// AdColony asks for the joint longest delay here, 15 against Tencent's 3.
        /// </summary>
        public override int RequiredMoPubInitializationDelay => 15;
    }
}
