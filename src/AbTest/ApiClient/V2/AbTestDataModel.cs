/*
 * Holds one A/B test's JSON fields (name, group, rank, percent and group data). It can draw a
 * group at random, weighted by each group's distributionPercent entry.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Modules.General.Abstraction;

namespace AbTest.ApiClient.V2
{
    internal class AbTestDataModel : IAbTestDataModel
    {
        private const string TestGroupPercentPropertyName = "distributionPercent";
        
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "group")]
        public string GroupId { get; set; }

        [JsonProperty(PropertyName = "rank")]
        public int Rank { get; set; }

        /// <summary>
        /// All groups of the test as the manifest listed them; Data holds the chosen group's data.
        /// </summary>
        [JsonProperty(PropertyName = "groups")]
        public JObject Groups { get; set; }

        [JsonProperty(PropertyName = "distributionPercent")]
        public int Percent { get; set; }
        
        [JsonProperty(PropertyName = "data")]
        public JObject Data { get; set; }

        public (string name, JObject data) GetRandomTestData()
        {
            string name = null;
            JObject data = null;
            // Every property of Data except distributionPercent is treated as a group, in document
            // order, and that order decides which group owns each slice of 0..99.
            var testGroups = this.Data.Properties()
                .Where(property => property.Name != TestGroupPercentPropertyName)
                .ToArray();
            // The roll is 0..99. With groups A at 30 and B at 70, a roll of 45 passes A (45 >= 30)
            // and stops at B (45 < 100), so B's name and object are returned.
            var percent = new Random().Next(0, 100);
            var upperGroupPercent = 0;

            for (var i = 0; i < testGroups.Length; i++)
            {
                var testGroup = testGroups[i];

                upperGroupPercent += this.GetTestGroupPercent(testGroup);

                if (percent >= upperGroupPercent)
                {
                    continue;
                }

                name = testGroup.Name;
                data = (JObject) testGroup.Value;

                break;
            }

            // Both stay null when Data has no groups or the percents add up to no more than the
            // roll, e.g. one group at 40 and a roll of 60.
            return (name, data);
        }

        private int GetTestGroupPercent(JProperty testGroup)
        {
            var percent = testGroup.Value[TestGroupPercentPropertyName];

            // A group without distributionPercent adds 0 to the running bound and so can never be
            // chosen.
            return percent?.Value<int>() ?? 0;
        }
    }
}
