using System.Collections.Generic;
using Modules.General.Abstraction;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AbTest.ApiClient.V2
{
  internal class AbTestManifest : IAbTestManifest, IAbTestManifestInfo
  {
    #region Constructors

    /// <summary>
    /// Only the group name is set; the version, test data and ETag stay null.
    /// </summary>
    public static AbTestManifest CreateDefault() => new AbTestManifest { AbTestGroupName = DefaultGroupName };

    #endregion


    #region Properties

    public const string FormatVersion = "2.0";

    public const string MainTestDataKey = "main";

    public const string DefaultGroupName = "hardcoded";

    /// <summary>
    /// Order = 0 writes ETag as the first property of the serialized manifest.
    /// </summary>
    [JsonProperty(Order = 0)] public string ETag { get; set; }

    public string RemoteConfigVersion { get; set; }

    /// <summary>
    /// Never serialized; it always reads as null.
    /// </summary>
    [JsonIgnore] public string RemoteConfigAlias => null;

    public JObject RemoteConfigData { get; set; }

    public string AbTestGroupName { get; set; }
    public JObject AbTestData { get; set; }

    #endregion


    public void PopulateTestsData(IDictionary<System.Type, IAbTestData> testsData)
    {
    }
  }
}
