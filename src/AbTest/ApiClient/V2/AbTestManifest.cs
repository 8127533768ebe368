using System.Collections.Generic;
using Modules.General.Abstraction;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AbTest.ApiClient.V2
{
  internal class AbTestManifest : IAbTestManifest, IAbTestManifestInfo
  {
    #region Constructors

    /// <summary>
    /// Only the group name is set; the version, test data and ETag stay null.
    /// </summary>
    public static AbTestManifest CreateDefault() => new AbTestManifest { GroupId = DefaultGroupName };

    /// <summary>
    /// Reads the bundled manifest (a TextAsset) and keeps the given group when the manifest has it.
    /// </summary>
    public static AbTestManifest CreateManifestFromResources(string assetPath, string groupId) =>
      ManifestConverter.Deserialize(Resources.Load<TextAsset>(assetPath)?.text, groupId);

    #endregion


    #region Properties

    public const string FormatVersion = "2.0";

    public const string MainTestDataKey = "main";

    public const string DefaultGroupName = "hardcoded";

    /// <summary>
    /// Order = 0 puts ETag after the properties with no order: it is the last property of the
    /// serialized manifest.
    /// </summary>
    [JsonProperty(Order = 0)] public string ETag { get; set; }

    public string RemoteConfigVersion { get; set; }

    /// <summary>
    /// Never serialized; it always reads as null.
    /// </summary>
    [JsonIgnore] public string RemoteConfigAlias => null;

    public JObject RemoteConfigData { get; set; }

    public string Name
    {
      get => this.AbTestModel?.Name;
      set => this.AbTestModel.Name = value;
    }

    public string GroupId
    {
      get => this.AbTestModel?.GroupId;
      set => this.AbTestModel.GroupId = value;
    }

    public int Rank
    {
      get => this.AbTestModel?.Rank ?? 0;
      set => this.AbTestModel.Rank = value;
    }

    public JObject Data
    {
      get => this.AbTestModel?.Data;
      set => this.AbTestModel.Data = value;
    }

    [JsonIgnore] public RemoteConfigModel RemoteConfig { get; set; }

    /// <summary>
    /// Holds the test's name, group, rank and data, so a manifest made by the stored model shows them.
    /// </summary>
    [JsonIgnore] public AbTestDataModel AbTestModel { get; set; } = new AbTestDataModel();

    #endregion


    public void PopulateTestsData(IDictionary<System.Type, IAbTestData> testsData)
    {
      if (this.Data == null)
      {
        return;
      }

      var serializer = AbTestServiceUtils.CreateDefaultJsonSerializer();

      foreach (var testData in testsData.Values)
      {
        using (var reader = this.Data.CreateReader())
        {
          serializer.Populate(reader, testData);
        }
      }

      ABTestSettings.TopOnAppId.Value = (string) this.Data[nameof(ABTestSettings.TopOnAppId)] ?? ABTestSettings.TopOnAppId.Value;
      ABTestSettings.TencentAppId.Value = (string) this.Data[nameof(ABTestSettings.TencentAppId)] ?? ABTestSettings.TencentAppId.Value;
      ABTestSettings.FyberAppId.Value = (string) this.Data[nameof(ABTestSettings.FyberAppId)] ?? ABTestSettings.FyberAppId.Value;
    }
  }
}
