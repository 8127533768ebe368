using Newtonsoft.Json.Linq;

namespace Modules.General.Abstraction
{
    /// <summary>What the A/B service keeps between starts: the last manifest it applied and its version.</summary>
    public interface IAbTestServiceData
    {
        string ManifestVersion { get; set; }

        JObject ManifestData { get; set; }

        bool IsModified { get; }

        IAbTestManifestInfo GetManifestInfo();

        void SetModified();
    }
}
