/*
 * Holds the remote config section: its version, which is sent back as the eTag, and its JSON data.
 */
using Newtonsoft.Json.Linq;
using Modules.General.Abstraction;

namespace AbTest.ApiClient.V2
{
    internal class RemoteConfigModel : IRemoteConfigModel
    {
        public string Version { get; set; }
        
        public JObject Data { get; set; }
    }
}
