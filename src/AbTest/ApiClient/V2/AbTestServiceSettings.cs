/*
 * Gathers the ab-test data objects and the settings that decide how the manifest is obtained. The
 * constructor registers a default instance for every [RequiredAbData] field type, and the TestData
 * setter then adds or replaces entries keyed by runtime type. CreateApiClient picks a
 * TestApiClient when an asset path was given; otherwise it sets the global RemoteDataApi from
 * Endpoint and returns a WebApiClient, so Endpoint and ProjectName must be set before that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Modules.General.Abstraction;
using Modules.General.Data.RemoteData;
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


    #region Constructors

    /// <summary>
    /// With a test manifest asset path the service reads that bundled manifest; without it, the
    /// manifest is downloaded from Endpoint.
    /// </summary>
    public AbTestServiceSettings(IEventLogger eventLogger, string testManifestAssetPath = null)
    {
      this.eventLogger = eventLogger;
      this.testManifestAssetPath = testManifestAssetPath;
      this.testsData = new Dictionary<Type, IAbTestData>();
      this.AddRequiredAbTestData();
    }

    #endregion


    #region Properties

    public string Endpoint { get; set; }
    public string ProjectName { get; set; }

    public IAbTestData[] TestData
    {
      // ToArray returns a new array, so changing its elements' slots does not alter the
      // dictionary.
      get { return this.testsData.Values.ToArray(); }
      set
      {
        foreach (var data in value)
        {
          // Keyed by runtime type, so a game instance replaces the required default of the same
          // type, and a later item of one type overwrites an earlier one.
          this.testsData[data.GetType()] = data;
        }
      }
    }

    public int ManifestRequestingTimeout { get; set; }
    Dictionary<Type, IAbTestData> IAbTestServiceSettings.testsData => testsData;

    /// <summary>
    /// Adds the data class of every [RequiredAbData] field, so modules get their data even when the
    /// game does not list it.
    /// </summary>
    private void AddRequiredAbTestData()
    {
      // Only types in this assembly are scanned, including non-public instance fields.
      var fields = typeof(AbTestServiceSettings).Assembly.GetTypes()
        .SelectMany(type => type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(field => field.IsDefined(typeof(RequiredAbDataAttribute)));

      foreach (var field in fields)
      {
        // Several fields of one type share a single instance.
        if (!this.testsData.ContainsKey(field.FieldType))
        {
          // The field type needs a parameterless constructor and must implement IAbTestData, or
          // this throws.
          this.testsData[field.FieldType] = (IAbTestData) Activator.CreateInstance(field.FieldType);
        }
      }
    }

    #endregion


    #region Methods

    public AbTest.IApiClient CreateApiClient()
    {
      if (!string.IsNullOrEmpty(this.testManifestAssetPath))
      {
        return new TestApiClient(this.testManifestAssetPath, this.eventLogger);
      }

      // Replaces shared global state on every remote-client call.
      GeneralData.RemoteDataApi = new RemoteDataApi(this.Endpoint);

      return new WebApiClient(AbTestServiceUtils.FormatProjectName(this.ProjectName), this.eventLogger);
    }

    #endregion
  }
}
