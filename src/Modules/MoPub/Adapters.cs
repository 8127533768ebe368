/*
 * Declares an empty abstract base for custom MoPub adapters and a Tencent adapter derived from it.
 * The Tencent adapter keeps an app id, user action id and secret key in serialized fields, reports
 * them through a dictionary, maps to the Gdt module and requests an initialization delay of 3.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Modules.General.Abstraction;

namespace Modules.MoPub
{
    /// <summary>
    /// Adds no members of its own.
    /// </summary>
    [Serializable]
    public abstract class CustomMoPubAdapter : MoPubAdapter { }

    [Serializable]
    public class TencentMoPubAdapter : CustomMoPubAdapter 
    {
        [SerializeField] private string userActionId;
        [SerializeField] private string secretKey;
        [SerializeField] private string appId;
        
        private string AppId => appId;
        
        public TencentMoPubAdapter(string appId, string userActionId, string secretKey)
        {
            this.appId = appId;
            this.userActionId = userActionId;
            this.secretKey = secretKey;
        }

        /// <summary>
        /// Falls back to the Gdt default when no A/B data or an empty remote name is set.
        /// </summary>
        public override string GetAdapterConfigurationClassName() => GetValidKey(AbTestKeysData?.GdtClassName, "com.mopub.mobileads.GdtAdapterConfiguration");
        
        protected override AdModule AdapterModule => AdModule.Gdt;

        /// <summary>
        /// Expression body, so every read returns a new dictionary whose keys mirror the
        /// constructor arguments.
        /// </summary>
        internal override Dictionary<string, object> AdapterDictionaryInfo => new Dictionary<string, object>
        {
            {"appId", AppId},
            {"userActionId", userActionId},
            {"secretKey", secretKey},
        };

        public override int RequiredMoPubInitializationDelay => 3;
    }
}
