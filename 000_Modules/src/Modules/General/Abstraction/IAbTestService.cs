using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Modules.General.Abstraction
{
    /// <summary>The A/B test service: the chosen group of the test and the test data filled from it.</summary>
    public interface IAbTestService
    {
        bool IsReady { get; }

        string CurrentGroupName { get; }

        bool ShouldUseTestUrl { get; set; }

        IAbTestManifestModel RemoteManifestModel { get; }

        IDictionary<Type, IAbTestData> TestsData { get; }

        T GetTestData<T>() where T : IAbTestData;

        string GetDefaultGroupName();

        void SetManifest(IAbTestManifestModel model, string groupName, JObject groupData, string eTag);

        void ResetAbTestData();

        AbTestContext GetContext();

        void SetTestGroup(int index);
    }
}
