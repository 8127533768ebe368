/*
 * Holds a Vungle app id in a Unity-serialized private field, read only through a private getter.
 * It gives the id to the MoPub layer as the sole "appId" entry of a new dictionary and names the
 * "vungle" configuration class and the Vungle module.
 */
using System;
using System.Collections.Generic;
using Modules.General.Abstraction;
using UnityEngine;

namespace Modules.MoPub
{
    [Serializable]
    public class VungleMoPubAdapter : MoPubAdapter
    {
        private string AppId => appId;
        [SerializeField] private string appId;

        /// <summary>
        /// The id is stored unchecked, so a null id ends up as a null dictionary value.
        /// </summary>
        public VungleMoPubAdapter(string appId)
        {
            this.appId = appId;
        }

        public override string GetAdapterConfigurationClassName()
        {
            return "vungle";
        }

        protected override AdModule AdapterModule => AdModule.Vungle;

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

        /// <summary>
        /// This network asks for 15 before start-up, matching Chartboost as the longest here.
        /// </summary>
        public override int RequiredMoPubInitializationDelay => 15;
    }
}
