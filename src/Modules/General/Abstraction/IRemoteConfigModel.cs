/*
 * The remote_config part of a body: its version and its raw JSON data.
 */
using Newtonsoft.Json.Linq;

namespace Modules.General.Abstraction
{
    public interface IRemoteConfigModel
    {
        string Version { get; set; }

        JObject Data { get; set; }
    }
}
