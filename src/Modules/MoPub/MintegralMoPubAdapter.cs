/*
 * Passes a Mintegral app id and app key to the MoPub layer. Both come from the constructor and
 * live in Unity-serialized fields with public getters, and every read of AdapterDictionaryInfo
 * copies them into a new two-entry dictionary.
 */
using System;
using System.Collections.Generic;
using Modules.General.Abstraction;
using UnityEngine;

namespace Modules.MoPub
{
    [Serializable]
    public class MintegralMoPubAdapter : CustomMoPubAdapter
    {
        public string AppId => appId;
        [SerializeField] private string appId;
        
        public string AppKey => appKey;
        [SerializeField] private string appKey;

        /// <summary>
        /// Argument order matters: both are strings, so swapping id and key still compiles but
        /// sends each under the other's key.
        /// </summary>
        public MintegralMoPubAdapter(string appId, string appKey)
        {
            this.appId = appId;
            this.appKey = appKey;
        }

        public override string GetAdapterConfigurationClassName()
        {
            return "mintegral";
        }

        protected override AdModule AdapterModule => AdModule.Mintegral;
        public override int RequiredMoPubInitializationDelay => 5;

        internal override Dictionary<string, object> AdapterDictionaryInfo
        {
            get
            {
                return new Dictionary<string, object>
                {
                    { "appId", AppId },
                    { "appKey", AppKey }
                };
            }
        }
    }
}
