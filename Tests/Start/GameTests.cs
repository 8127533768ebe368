/*
 * Starts the whole game against a local server that serves a copy of the A/B test manifest. The
 * Game's private abTestEndpoint is pointed at that server by reflection. The test waits up to a
 * limit of 3000 for the advertising service to log success, then checks the analytics and sampling
 * logs, A/B readiness and the dev menu's four tabs and views.
 */
using System.IO;
using System.Reflection;
using ConfigServer;
using QuareTix;
using QuareTix.V2;
using Tests.Common;
using UnityEngine;
using Xunit;

namespace Tests.Start
{
    public class GameTests : SceneTest
    {
        [Fact]
        public void StartsTheServicesAndOpensTheDevMenu()
        {
            string manifest = Path.Combine(DataPath, "served.json");
            File.Copy(Path.Combine(Resources.Folder, "ab_test_manifest.json"), manifest);
            using ManifestServer server = new ManifestServer(manifest).Start();
            StringWriter log = CaptureLog();

            var game = new GameObject("Game").AddComponent<QuareTix.Game>();
            // The endpoint is set before Engine.RunUntil runs any frame.
            typeof(QuareTix.Game).GetField("abTestEndpoint", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, server.Endpoint);
            bool started = Engine.RunUntil(() => log.ToString().Contains("MoPubAdvertisingServiceImplementor started: Success"), 3000);

            Assert.True(started, log.ToString());
            Assert.Contains("AmplitudeAnalyticsServiceImplementor started: Success", log.ToString());
            Assert.Contains("SamplingService initialized", log.ToString());
            // The pattern accepts group A or B.
            Assert.Matches("A/B test ready, group: [AB]", log.ToString());
            Assert.True(QuareTix.Game.Ab.IsReady);
            Assert.Equal(4, DevContent.Instance.tabs.Widgets.Count);
            Assert.NotNull(DevContent.Instance.GetComponentInChildren<AbTestView>(true));
            Assert.NotNull(DevContent.Instance.GetComponentInChildren<ColorSchemeView>(true));
            Assert.NotNull(DevContent.Instance.GetComponentInChildren<CameraUtilitiesView>(true));
        }
    }
}
