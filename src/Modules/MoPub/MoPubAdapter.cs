/*
 * Base for MoPub mediation adapters: each subclass supplies its module, configuration class name,
 * delay and settings, while the base resolves A/B-test keys against defaults.
 */
using System;
using Modules.General;
using System.Collections.Generic;
using Object = System.Object;
using Modules.General.Abstraction;

namespace Modules.MoPub
{
    [Serializable]
    public abstract partial class MoPubAdapter
    {
        /// <summary>
        /// While null, GetValidKey always returns the default.
        /// </summary>
        internal MoPubAbTestKeysData AbTestKeysData { get; set; }
        
        /// <summary>
        /// A get-only auto-property, so it yields null unless a subclass overrides it.
        /// </summary>
        internal virtual Dictionary<string, object> AdapterDictionaryInfo { get; }

        protected abstract AdModule AdapterModule { get; }

        /// <summary>
        /// The type check runs first; the platform check runs only if it passes.
        /// </summary>
        internal bool IsAdapterSupported(AdModule adType, MoPubAdapterPlatform adapterPlatform)
        {
            if (!IsAdapterSupportType(adType)) return false;
            if (!IsPlatformSupportByDevice(adapterPlatform)) return false;

            return true;
        }

        public abstract string GetAdapterConfigurationClassName();

        protected string GetValidKey(string remoteKey, string defaultKey)
        {
            // For example, a remote key of "" or null gives defaultKey, and "X" gives "X".
            return AbTestKeysData != null ? string.IsNullOrEmpty(remoteKey) ? defaultKey : remoteKey : defaultKey;
        }

        public abstract int RequiredMoPubInitializationDelay { get; }
    }
}
