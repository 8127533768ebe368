using Newtonsoft.Json.Linq;

namespace AbTest.ApiClient.V2
{
    /// <summary>
    /// Turns a remote config model body ({"remote_config": ..., "ab_test": {"name", "rank", "data": {groups}}})
    /// into a manifest of one group: the given group when the test still has it, else one chosen by the
    /// groups' distribution percents.
    /// </summary>
    internal static class ManifestConverter
    {
        public static AbTestManifest Deserialize(string json, string groupId = null)
        {
            if (string.IsNullOrEmpty(json) || !(JToken.Parse(json) is JObject body) || !(body["ab_test"] is JObject))
            {
                return null;
            }

            var model = body.ToObject<AbTestManifestModel>();
            var abTest = (AbTestDataModel) model.AbTest;

            abTest.Groups = abTest.Data;
            (abTest.GroupId, abTest.Data) = !string.IsNullOrEmpty(groupId) && abTest.Data?[groupId] is JObject groupData
                ? (groupId, groupData)
                : abTest.GetRandomTestData();

            return model.ToManifest();
        }
    }
}
