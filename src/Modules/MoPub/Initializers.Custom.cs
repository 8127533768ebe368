/*
 * Starts the AdColony network through the shared base helper after a lookup that makes "appId" a
 * required key; the full adapter dictionary, not just that value, is what goes on to the plugin.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Modules.MoPub
{
    public class MoPubAdColonyInitializer : MoPubMediatorInitializer
    {
        private const string AppId = "appId";
        private const string AllZoneIds = "allZoneIds";
        
        /// <summary>
        /// Indexing throws KeyNotFoundException if the adapter dictionary lacks "appId".
        /// </summary>
        public override void Initialize(Dictionary<string, object> adapterInfoDictionary, [Optional] Action<int> completeCallback, [Optional] Action<int> errorCallback)
        {
            var appId = adapterInfoDictionary[AppId];
            InitializeNetwork(MoPubAdapterType.AdColony, adapterInfoDictionary, completeCallback, errorCallback);
        }
    }
}
