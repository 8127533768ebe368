/*
 * Derives an adapter's field name and type from its class name, and checks it against an ad module
 * and the device's platform.
 */
using System;
using UnityEngine;
using Modules.General.Abstraction;

namespace Modules.MoPub
{
    public abstract partial class MoPubAdapter
    {
        public bool IsCustom => this is CustomMoPubAdapter;

        /// <summary>
        /// The name of the LLMoPubSettings field that holds this adapter, e.g. "adColonyMoPubAdapter".
        /// </summary>
        public string AdapterName => char.ToLowerInvariant(GetType().Name[0]) + GetType().Name.Substring(1);

        /// <summary>
        /// For example, AdColonyMoPubAdapter gives "AdColony". Matching ignores case, and a name
        /// with no enum member makes Enum.Parse throw.
        /// </summary>
        internal MoPubAdapterType AdapterType =>
            (MoPubAdapterType) Enum.Parse(typeof(MoPubAdapterType), GetType().Name.Replace("MoPubAdapter", string.Empty), true);

        /// <summary>
        /// True when the two flag sets share any bit.
        /// </summary>
        private bool IsAdapterSupportType(AdModule adType) => (adType & AdapterModule) != 0;

        /// <summary>
        /// Every platform except iPhone, the editor included, counts as Android.
        /// </summary>
        private bool IsPlatformSupportByDevice(MoPubAdapterPlatform adapterPlatform) =>
            adapterPlatform == (Application.platform == RuntimePlatform.IPhonePlayer ? MoPubAdapterPlatform.IOS : MoPubAdapterPlatform.Android);
    }
}
