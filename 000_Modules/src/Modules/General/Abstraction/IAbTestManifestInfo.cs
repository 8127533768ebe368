using Newtonsoft.Json.Linq;

namespace Modules.General.Abstraction
{
    public interface IAbTestManifestInfo
    {
        string ETag { get; }

        string RemoteConfigVersion { get; }

        string RemoteConfigAlias { get; }

        JObject RemoteConfigData { get; }

        string GroupId { get; }

        JObject Data { get; }
    }
}
