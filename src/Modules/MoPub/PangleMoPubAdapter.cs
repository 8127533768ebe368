using System;
using System.Collections.Generic;
using Modules.General.Abstraction;
using UnityEngine;
using UnityEngine.Serialization;

namespace Modules.MoPub
{
    /// <summary>
    /// Holds the Pangle app id; derives from CustomMoPubAdapter.
    /// </summary>
    [Serializable]
    public class PangleMoPubAdapter : CustomMoPubAdapter
    {
        private string AppId => appId;
        /// <summary>
        /// FormerlySerializedAs keeps values saved under the old field name "_appId", so renaming
        /// the field loses no inspector data.
        /// </summary>
        [FormerlySerializedAs("_appId")] [SerializeField] private string appId;

        /// <summary>
        /// Constructor for PangleMoPubAdapter.
        /// </summary>
        /// <param name="appId">The Pangle Application ID.</param>
        public PangleMoPubAdapter(string appId)
        {
            this.appId = appId;
        }

        /// <summary>
        /// Gets the class name of the adapter configuration for MoPub.
        /// </summary>
        /// <returns>The class name of the adapter configuration.</returns>
        public override string GetAdapterConfigurationClassName()
        {
            // Named "bytedance" to match the ByteDance module, not the Pangle name.
            return "bytedance";
        }

        protected override AdModule AdapterModule => AdModule.ByteDance;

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
        /// This network asks for 5 before start-up.
        /// </summary>
        public override int RequiredMoPubInitializationDelay => 5;
    }
}
