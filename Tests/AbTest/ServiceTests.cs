/*
 * Runs AbTestService end to end against the local manifest server. The tests cover the callback
 * start and the async start, the static initialized event, and test data looked up by type. They
 * also cover state that lasts across new service instances, the test-URL switch and reset, the
 * fallback on timeout, and the demo controller's log. The last tests use an init queue that starts
 * the A/B service before the sampling service. A new instance acts as a restart, so whatever it
 * reports must come from state kept between instances.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AbTest;
using AbTest.ApiClient.V2;
using AbTest.Demo.V2;
using Modules.AbTest;
using Modules.General.Abstraction;
using Modules.General.InitializationQueue;
using Modules.General.ServicesInitialization;
using UnityEngine;
using Xunit;

namespace Tests.AbTest
{
    public class ServiceTests : AbTestFixture
    {
        [Fact]
        public void ServiceFillsTheTestDataFromTheGroup()
        {
            Serve(Flat("t", "B", 1, 4, samplingPercent: 100));
            var service = new AbTestService();
            int raised = 0;
            // The handler is kept in a variable so the same delegate can be removed from the
            // static event after the wait, which stops later tests from adding to raised.
            Action onInitialized = () => raised++;
            AbTestService.OnAbTestServiceInitialized += onInitialized;
            bool completed = false;

            service.Initialize(WebSettings(), () => completed = true);
            // Right after Initialize returns the status is Starting; completion only happens while
            // the engine is pumped.
            Assert.Equal(AbTestServiceStatus.Starting, service.Status);
            Assert.True(Engine.RunUntil(() => completed, 5000));
            AbTestService.OnAbTestServiceInitialized -= onInitialized;

            Assert.True(service.IsReady);
            Assert.Equal(1, raised);
            Assert.Equal("B", service.CurrentGroupName);
            Assert.Equal(4, service.GetTestData<GameTestData>().MinLevelForInterstitialShowing);
            Assert.Equal(100, service.GetTestData<ModulesSamplingAbTestData>().modulesSampling["analytics"].samplingPercent);
            // A fresh service reads group B from stored data, which shows the group was saved.
            Assert.Equal("B", new AbTestService().LoadServiceData().GetManifestInfo().GroupId);
        }

        [Fact]
        public void TestUrlSwitchAndResetHoldAfterARestart()
        {
            Serve(Flat("t", "A", 1, 1));
            Wait(new AbTestService().InitializeAsync(WebSettings()));
            // The flag is set on a throwaway instance, and the restarted instance must still read
            // it as true and request the test path.
            new AbTestService().ShouldUseTestUrl = true;
            // The served level changes to 2, but the restart keeps the stored 1. Only after
            // ResetAbTestData does a new start take the served 2.
            Serve(Flat("t", "A", 1, 2));
            StringWriter log = CaptureLog();

            var restarted = new AbTestService();
            Wait(restarted.InitializeAsync(WebSettings()));
            Assert.True(restarted.ShouldUseTestUrl);
            Assert.Contains("GET /demo/test/", log.ToString());
            Assert.Equal(1, restarted.GetTestData<GameTestData>().MinLevelForInterstitialShowing);

            restarted.ResetAbTestData();
            var afterReset = new AbTestService();
            Wait(afterReset.InitializeAsync(WebSettings()));
            Assert.Equal(2, afterReset.GetTestData<GameTestData>().MinLevelForInterstitialShowing);
        }

        [Fact]
        public void ATimeoutFallsBackToTheDefaultGroup()
        {
            Serve(Flat("t", "A", 1, 1));
            // The reply is delayed 4 s against a 1 s timeout. The start must end between 0.9 and
            // 3.5 s with the "hardcoded" group, level -1 and a bail-out event.
            Server.Delay = TimeSpan.FromSeconds(4);
            var service = new AbTestService();
            Stopwatch watch = Stopwatch.StartNew();

            Wait(service.InitializeAsync(WebSettings(timeoutSeconds: 1)));

            Assert.InRange(watch.Elapsed.TotalSeconds, 0.9, 3.5);
            Assert.Equal("hardcoded", service.CurrentGroupName);
            Assert.Equal(-1, service.GetTestData<GameTestData>().MinLevelForInterstitialShowing);
            Assert.Equal("ab_test_user_bail_out", Events.LastName);
        }

        [Fact]
        public void DemoLogsTheGroupAndKeepsItOnTheNextStart()
        {
            StringWriter log = CaptureLog();
            new GameObject("Demo").AddComponent<DemoController>();
            // Single requires exactly one group line. If that line ends in A the expected level is
            // 3, otherwise it is 5.
            string group = log.ToString().Split('\n').Single(line => line.StartsWith("A/B test group: ")).Trim();
            Assert.Contains("\"MinLevelForInterstitialShowing\":" + (group.EndsWith("A") ? 3 : 5), log.ToString());

            // Engine.Reset acts as a restart, and the second run must log the same group line
            // again.
            Engine.Reset();
            log = CaptureLog();
            new GameObject("Demo").AddComponent<DemoController>();
            Assert.Contains(group, log.ToString());
        }

        [Fact]
        public void QueueStartsBothServicesAndSamplingDecisionHolds()
        {
            // In the first run, sampling at 100 turns on blocking for analytics with the
            // manifest's blocked list and sends one joined event. Ads has no entry, so its lookup
            // gives null.
            Serve(Flat("t", "A", 1, 1, samplingPercent: 100));
            SamplingService sampling = RunQueue();

            Assert.True(sampling.IsBlockingEventsEnabledForModule("analytics"));
            Assert.Equal(new[] { "level_progress" }, sampling.FindBlockedEventsListForModule("analytics"));
            Assert.Null(sampling.FindBlockedEventsListForModule("ads"));
            Assert.Single(Events.Sent, e => e.Name == "events_sampling_joined" && e.Parameters["module"] == "analytics");

            // Rank 2 replaces the manifest with sampling at 0, yet blocking stays on and no second
            // joined event is sent, so the first decision holds.
            Serve(Flat("t", "A", 2, 1, samplingPercent: 0));
            Assert.True(RunQueue().IsBlockingEventsEnabledForModule("analytics"));
            Assert.Single(Events.Sent, e => e.Name == "events_sampling_joined");
        }

        [Fact]
        public void SamplingFailsWithoutAReadyAbService()
        {
            // Only the sampling service is queued, without AbTestService, so it must fail and
            // report itself through the failure callback.
            var queue = new InitQueue(typeof(SamplingService));
            IInitializableService failed = null;

            queue.Run(() => { }, (service, status) => failed = service);

            Assert.IsType<SamplingService>(failed);
        }

        /// <summary>
        /// Registers the settings and an analytics manager that forwards to Events before Run; any
        /// failure throws with the service and its status. Returns the sampling service resolved
        /// from the queue's container.
        /// </summary>
        private SamplingService RunQueue()
        {
            var queue = new InitQueue(typeof(AbTestService), typeof(SamplingService));
            queue.Container.Register(typeof(IAbTestServiceSettings), WebSettings());
            queue.Container.Register(typeof(IAnalyticsManager), new AnalyticsManager(Events));
            bool done = false;

            queue.Run(() => done = true, (service, status) => throw new Exception(service + " " + status));

            Assert.True(Engine.RunUntil(() => done, 5000));
            return queue.Container.Resolve<SamplingService>();
        }

        private sealed class AnalyticsManager : IAnalyticsManager
        {
            private readonly IEventLogger events;

            public AnalyticsManager(IEventLogger events) => this.events = events;

            public void SendEvent(string eventName, System.Collections.Generic.Dictionary<string, string> parameters) =>
                events.SendEvent(eventName, parameters);
        }
    }
}
