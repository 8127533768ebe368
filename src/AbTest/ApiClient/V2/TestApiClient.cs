/*
 * Supplies the manifest from a bundled resource instead of the network. DownloadManifestAsync
 * completes synchronously and builds the manifest from assetPath and the cached group. It always
 * reports HTTP 200 with no eTag, so the base class never sees a 304 and stores a null version.
 */
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Modules.General.Abstraction;
using Modules.General.Data.LocalData;
using Modules.General.Data.RemoteData;
using UnityEngine;

namespace AbTest.ApiClient.V2
{
    public sealed class TestApiClient : ApiClient
    {
        private readonly string assetPath;

        public TestApiClient(string assetPath, IEventLogger eventLogger) : base(eventLogger)
        {
            this.assetPath = assetPath;
        }
        
        private protected override async Task<(int httpResponseCode, AbTestManifest manifest, string eTag)> 
            DownloadManifestAsync(string eTag, CancellationToken cancellationToken)
        {
            await Task.CompletedTask;
            
            var abTestManifest = AbTestManifest.CreateManifestFromResources(this.assetPath, this.LocalManifestGroup);
            
            return (200, abTestManifest, null);
        }
    }
}
