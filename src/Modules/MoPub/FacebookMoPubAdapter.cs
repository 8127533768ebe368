/*
 * Describes the Audience Network adapter, which takes no credentials and so has no fields or
 * explicit constructor; it only names the "facebook" configuration class, its module and a delay
 * of 5.
 */
using System;
using System.Collections.Generic;
using Modules.General.Abstraction;

namespace Modules.MoPub
{
    [Serializable]
    public class FacebookMoPubAdapter : MoPubAdapter
    {
        public override string GetAdapterConfigurationClassName()
        {
            return "facebook";
        }

        protected override AdModule AdapterModule => AdModule.AudienceNetwork;
        public override int RequiredMoPubInitializationDelay => 5;

        internal override Dictionary<string, object> AdapterDictionaryInfo
        {
            get
            {
                return new Dictionary<string, object>();
            }
        }
    }
}
