/*
 * Keeps an ironSource application key in a Unity-serialized field, reachable only through a
 * private getter. It hands the key to the MoPub layer under "applicationKey", along with the
 * "ironsource" configuration class name, the IronSourceMax module and a delay of 10.
 */
using System;
using System.Collections.Generic;
using Modules.General.Abstraction;
using UnityEngine;

namespace Modules.MoPub
{
    [Serializable]
    public class IronSourceMoPubAdapter : MoPubAdapter
    {
        private string ApplicationKey => applicationKey;
        [SerializeField] private string applicationKey;

        public override int RequiredMoPubInitializationDelay => 10;

        public IronSourceMoPubAdapter(string applicationKey)
        {
            this.applicationKey = applicationKey;
        }

        public override string GetAdapterConfigurationClassName()
        {
            return "ironsource";
        }

        protected override AdModule AdapterModule => AdModule.IronSourceMax;

        internal override Dictionary<string, object> AdapterDictionaryInfo
        {
            get
            {
                // Each read builds a new dictionary from the current field value, so nothing is
                // cached.
                return new Dictionary<string, object>
                {
                    { "applicationKey", ApplicationKey }
                };
            }
        }
    }
}
