/*
 * Supplies Chartboost credentials to the MoPub layer. The constructor sets an app id and an app
 * signature, both kept in Unity-serialized private fields and read only through private getters.
 * Both are returned together in a new dictionary each time AdapterDictionaryInfo is read.
 */
using System;
using System.Collections.Generic;
using Modules.General.Abstraction;
using UnityEngine;

namespace Modules.MoPub
{
    [Serializable]
    public class ChartboostMoPubAdapter : MoPubAdapter
    {
        private string AppId => appId;
        [SerializeField] private string appId;
        
        private string AppSignature => appSignature;
        [SerializeField] private string appSignature;

        /// <summary>
        /// Neither argument is checked, so null or empty values pass straight into the dictionary.
        /// </summary>
        public ChartboostMoPubAdapter(string appId, string appSignature)
        {
            this.appId = appId;
            this.appSignature = appSignature;
        }

        public override string GetAdapterConfigurationClassName()
        {
            return "chartboost";
        }

        protected override AdModule AdapterModule => AdModule.Chartboost;

        internal override Dictionary<string, object> AdapterDictionaryInfo
        {
            get
            {
                return new Dictionary<string, object>
                {
                    { "appId", AppId },
                    { "appSignature", AppSignature }
                };
            }
        }

        /// <summary>
        /// This network asks for 15 before start-up, the joint longest among these adapters.
        /// </summary>
        public override int RequiredMoPubInitializationDelay => 15;
    }
}
