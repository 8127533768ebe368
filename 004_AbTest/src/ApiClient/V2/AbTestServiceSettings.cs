using System;
using System.Collections.Generic;
using Modules.General.Abstraction;
using Newtonsoft.Json.Linq;

namespace AbTest.ApiClient.V2
{
  public class AbTestServiceSettings : IAbTestServiceSettings
  {
    #region Fields

    private readonly string testManifestAssetPath;
    private readonly Dictionary<Type, IAbTestData> testsData;
    private IEventLogger eventLogger;

    #endregion


    #region Properties

    public string Endpoint { get; set; }
    public string ProjectName { get; set; }

    public IAbTestData[] TestData
    {
      get { return null; }
      set { }
    }

    public int ManifestRequestingTimeout { get; set; }
    /// <summary>
    /// Exposed only through the interface; the dictionary is keyed by data type, so each type has
    /// at most one entry.
    /// </summary>
    Dictionary<Type, IAbTestData> IAbTestServiceSettings.testsData => testsData;

    private void AddRequiredAbTestData()
    {
    }

    #endregion
  }
}
