/*
 * Carries a Fyber app id, set in the constructor and kept in a Unity-serialized field, and exposes
 * it to the MoPub layer in a one-entry dictionary. Unlike most adapters here, it derives from
 * CustomMoPubAdapter.
 */
using System;
using System.Collections.Generic;
using Modules.General.Abstraction;
using UnityEngine;

namespace Modules.MoPub
{
    [Serializable]
    public class FyberMoPubAdapter : CustomMoPubAdapter
    {
        public string AppId => appId;
        [SerializeField] private string appId;

        public FyberMoPubAdapter(string appId)
        {
            this.appId = appId;
        }

        public override string GetAdapterConfigurationClassName()
        {
            return "inmobi";
        }

        protected override AdModule AdapterModule => AdModule.Fyber;
        /// <summary>
        /// With a delay of 5 it shares the shortest value in this set with Facebook, Mintegral and
        /// Pangle.
        /// </summary>
        public override int RequiredMoPubInitializationDelay => 5;

        internal override Dictionary<string, object> AdapterDictionaryInfo
        {
            get
            {
                return new Dictionary<string, object>
                {
                    { "appId", AppId }
                };
            }
        }
    }
}
