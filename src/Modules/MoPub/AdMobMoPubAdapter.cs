/*
 * Describes the AdMob network to the MoPub layer. It keeps an application id and an npa flag in
 * Unity-serialized fields, reports the "google" configuration class and the AdMob module, and
 * packs both values into a new dictionary on each read of AdapterDictionaryInfo.
 */
using Modules.General.Abstraction;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Modules.MoPub
{
    [Serializable]
    public class AdMobMoPubAdapter : MoPubAdapter
    {
        public string ApplicationId => applicationId;
        [SerializeField] private string applicationId;
        [SerializeField] private bool npa;

        private bool Npa => npa;

        /// <summary>
        /// Leaves npa false when only an id is given.
        /// </summary>
        public AdMobMoPubAdapter(string applicationId) : this(applicationId, false) { }

        public AdMobMoPubAdapter(string applicationId, bool npa)
        {
            this.applicationId = applicationId;
            this.npa = npa;
        }

        public override string GetAdapterConfigurationClassName()
        {
            return "google";
        }

        protected override AdModule AdapterModule => AdModule.AdMob;

        internal override Dictionary<string, object> AdapterDictionaryInfo
        {
            get
            {
                // The bool npa is boxed to object, and a null applicationId is stored as a null
                // value rather than left out.
                return new Dictionary<string, object>
                {
                    {"appId", applicationId},
                    {"npa", Npa}
                };
            }
        }

        public override int RequiredMoPubInitializationDelay => 10;
    }
}
