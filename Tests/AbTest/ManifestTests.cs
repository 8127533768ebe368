/*
 * Tests the manifest client with both of its sources: a bundled asset loaded by name, and the
 * local server fed with Flat manifests. The checks cover the group that is chosen and then kept
 * across new clients and cancelled requests, and the ParseStatus and name of the last logged
 * event. They also cover how a second manifest merges with the stored one, the test path added to
 * the URL, and group choice by distributionPercent.
 */
using System.Collections.Generic;
using System.Linq;
using AbTest;
using AbTest.ApiClient.V2;
using AbTest.Demo.V2;
using Modules.General.Abstraction;
using Modules.General.Data.RemoteData;
using Xunit;
using IApiClient = AbTest.IApiClient;

namespace Tests.AbTest
{
    public class ManifestTests : AbTestFixture
    {
        /// <summary>
        /// Each call builds new settings and a new client over the asset name, so a group that
        /// carries over to a new client must come from state outside that client.
        /// </summary>
        private IApiClient BundledClient(string asset = "ab_test_manifest") => new AbTestServiceSettings(Events, asset).CreateApiClient();

        [Fact]
        public void BundledManifestIsStoredAndItsGroupKept()
        {
            IApiClient client = BundledClient();
            IAbTestManifestInfo first = Request(client);

            Assert.Contains(first.GroupId, new[] { "A", "B" });
            Assert.Equal("ab_test_joined_test_group", Events.LastName);
            Assert.Equal(first.GroupId, Events.Last["AbTestGroupName"]);
            Assert.Equal("Success", Events.Last["ParseStatus"]);
            Assert.Equal(first.GroupId, client.LocalManifestGroup);
            // Even i reuses client and odd i builds a fresh one, so i = 0, 2 and 4 use the first
            // client and 1 and 3 use new ones; all of them must report the first group.
            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(first.GroupId, Request(i % 2 == 0 ? client : BundledClient()).GroupId);
            }

            // A request with an already cancelled token still returns the kept group and is logged
            // as a bail-out.
            IAbTestManifestInfo cancelled = Request(client, cancelled: true);
            Assert.Equal(first.GroupId, cancelled.GroupId);
            Assert.Equal("ab_test_user_bail_out", Events.LastName);
        }

        [Fact]
        public void NoManifestAtAllGivesNullAndParseError()
        {
            Assert.Null(Request(BundledClient("missing_manifest")));
            Assert.Equal("ParseError", Events.Last["ParseStatus"]);
        }

        [Fact]
        public void WebManifestComesFromTheConfigServerAndA304KeepsIt()
        {
            Serve(Flat("t", "A", 1, 7));
            IApiClient client = WebSettings().CreateApiClient();

            IAbTestManifestInfo first = Request(client);
            Assert.Equal(7, (int)first.Data["MinLevelForInterstitialShowing"]);
            Assert.Equal("A", first.GroupId);

            // The second request to the same client, with an unchanged file, keeps group A and
            // level 7 while ParseStatus reads NoInternetError.
            IAbTestManifestInfo again = Request(client);
            Assert.Equal("A", again.GroupId);
            Assert.Equal(7, (int)again.Data["MinLevelForInterstitialShowing"]);
            Assert.Equal("NoInternetError", Events.Last["ParseStatus"]);
        }

        /// <summary>
        /// The stored manifest is t, A, rank 1, level 1, and the second one has level 2. The first
        /// row changes nothing, so the level stays 1. The other rows change the name, group or
        /// rank, so they take 2. The group always comes from the second manifest.
        /// </summary>
        [Theory]
        [InlineData("t", "A", 1, 1)]
        [InlineData("u", "A", 1, 2)]
        [InlineData("t", "B", 1, 2)]
        [InlineData("t", "A", 2, 2)]
        public void MergeKeepsTheStoredDataUnlessNameGroupOrRankChanged(string name, string group, int rank, int expected)
        {
            Serve(Flat("t", "A", 1, 1));
            Request(WebSettings().CreateApiClient());
            Serve(Flat(name, group, rank, 2));

            IAbTestManifestInfo merged = Request(WebSettings().CreateApiClient());

            Assert.Equal(expected, (int)merged.Data["MinLevelForInterstitialShowing"]);
            Assert.Equal(group, merged.GroupId);
        }

        [Fact]
        public void AnErrorBodyGivesNoManifest()
        {
            // A JSON body with none of the manifest fields, which the client turns into a null
            // manifest.
            Serve("{\"error\":\"unknown project\"}");

            Assert.Null(Request(WebSettings().CreateApiClient()));
        }

        [Fact]
        public void AbTestModeAddsTestToTheUrl()
        {
            Serve(Flat("t", "A", 1, 1));
            // The log capture starts before the request so the server's request line is caught.
            // TestingMode is static and is reset in Dispose.
            System.IO.StringWriter log = CaptureLog();
            GeneralData.TestingMode = TestingMode.ABTest;

            Request(WebSettings().CreateApiClient());

            Assert.Contains("GET /demo/test/ -> 200", log.ToString());
        }

        /// <summary>
        /// Setting the percents to 100 and 0, or 0 and 100, forces one group. With 0 and 0 neither
        /// group is picked, so the name reads "hardcoded" and the level reads -1.
        /// </summary>
        [Theory]
        [InlineData(100, 0, "A")]
        [InlineData(0, 100, "B")]
        [InlineData(0, 0, null)]
        public void GroupsAreChosenByTheirPercents(int percentA, int percentB, string expected)
        {
            // This body uses the nested ab_test shape with data for each group, not the flat
            // shape; A carries level 1 and B carries level 2.
            Serve("{\"ab_test\":{\"name\":\"t\",\"rank\":1,\"data\":{" +
                  $"\"A\":{{\"distributionPercent\":{percentA},\"MinLevelForInterstitialShowing\":1}}," +
                  $"\"B\":{{\"distributionPercent\":{percentB},\"MinLevelForInterstitialShowing\":2}}}}}}}}");
            var service = new AbTestService();

            Wait(service.InitializeAsync(WebSettings()));

            Assert.Equal(expected ?? "hardcoded", service.CurrentGroupName);
            // Maps A to 1, B to 2 and no group to -1, matching the levels in the served data.
            int expectedLevel = expected == "A" ? 1 : expected == "B" ? 2 : -1;
            Assert.Equal(expectedLevel, service.GetTestData<GameTestData>().MinLevelForInterstitialShowing);
        }
    }
}
