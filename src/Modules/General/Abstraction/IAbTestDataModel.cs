/*
 * The ab_test part of a body. ManifestConverter replaces Data with the chosen group's data.
 */
using Newtonsoft.Json.Linq;

namespace Modules.General.Abstraction
{
    public interface IAbTestDataModel
    {
        JObject Data { get; set; }
    }
}
