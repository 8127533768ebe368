/*
 * The group a stored manifest holds, together with that group's JSON data.
 */
using Newtonsoft.Json.Linq;

namespace Modules.General.Abstraction
{
    public interface IAbTestManifestInfo
    {
        string GroupId { get; }

        JObject Data { get; }
    }
}
