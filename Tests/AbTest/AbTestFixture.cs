/*
 * Base class for the A/B test suites. It writes a manifest body to a file in the test data folder
 * and serves it from a server started on first use, and it records every event sent through the
 * logger. Tests call Serve and then create clients from WebSettings, whose Endpoint reads Server.
 * Wait and Request block on async calls by pumping the engine. Dispose stops the server and resets
 * the static testing mode, so a setting from one test does not carry into the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using AbTest.ApiClient.V2;
using AbTest.Demo.V2;
using ConfigServer;
using Modules.General.Abstraction;
using Modules.General.Data.RemoteData;
using Tests.Common;
using UnityEngine;
using Xunit;

namespace Tests.AbTest
{
    /// <summary>A scene with the config server stand-in on 127.0.0.1 and an event logger that records.</summary>
    public abstract class AbTestFixture : SceneTest
    {
        protected readonly EventRecorder Events = new EventRecorder();

        private ManifestServer server;

        protected string ManifestFile => Path.Combine(DataPath, "served.json");

        /// <summary>
        /// The server is created lazily: the first read starts one over ManifestFile and caches it,
        /// and later reads return the same instance.
        /// </summary>
        protected ManifestServer Server => server ??= new ManifestServer(ManifestFile).Start();

        /// <summary>A manifest whose group the server chose.</summary>
        protected static string Flat(string name, string group, int rank, int minLevel, int samplingPercent = 0) =>
            $"{{\"Name\":\"{name}\",\"GroupId\":\"{group}\",\"Rank\":{rank},\"Data\":{{\"MinLevelForInterstitialShowing\":{minLevel}," +
            $"\"modulesSampling\":{{\"analytics\":{{\"samplingPercent\":{samplingPercent},\"blockedEvents\":[\"level_progress\"]}}}}}}}}";

        /// <summary>
        /// Writes the file first and then forces the lazy Server to start through the discard read.
        /// Calling Serve again only rewrites the body for the already running server.
        /// </summary>
        protected void Serve(string json)
        {
            File.WriteAllText(ManifestFile, json);
            _ = Server;
        }

        /// <summary>
        /// Reading Server.Endpoint starts the server even if Serve was never called. TestData holds
        /// a GameTestData, which is the type the tests read back through GetTestData.
        /// </summary>
        protected AbTestServiceSettings WebSettings(int timeoutSeconds = 5) =>
            new AbTestServiceSettings(Events)
            {
                Endpoint = Server.Endpoint,
                ProjectName = "Demo",
                ManifestRequestingTimeout = timeoutSeconds,
                TestData = new IAbTestData[] { new GameTestData() },
            };

        /// <summary>
        /// Pumps the engine until the task is done or the 5000 limit is hit, and fails with "timed
        /// out" if the limit is reached. Result then rethrows a faulted task wrapped in an
        /// AggregateException.
        /// </summary>
        protected static T Wait<T>(Task<T> task)
        {
            Assert.True(Engine.RunUntil(() => task.IsCompleted, 5000), "timed out");
            return task.Result;
        }

        /// <summary>
        /// GetAwaiter().GetResult() rethrows a fault as the original exception, not wrapped in an
        /// AggregateException.
        /// </summary>
        protected static void Wait(Task task)
        {
            Assert.True(Engine.RunUntil(() => task.IsCompleted, 5000), "timed out");
            task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// When cancelled is true the token is created already cancelled. The cast keeps a null
        /// result as null, so tests can assert that no manifest came back.
        /// </summary>
        protected static IAbTestManifestInfo Request(global::AbTest.IApiClient client, bool cancelled = false) =>
            (IAbTestManifestInfo)Wait(client.RequestAbTestManifestAsync(null, new System.Threading.CancellationToken(cancelled)));

        /// <summary>
        /// The ?. skips tests that never started the server. TestingMode is static and is reset
        /// here because some tests change it.
        /// </summary>
        public override void Dispose()
        {
            server?.Dispose();
            GeneralData.TestingMode = TestingMode.None;
            base.Dispose();
        }

        /// <summary>
        /// Keeps sent events in the order they arrive. Last and LastName read the newest event and
        /// throw if nothing was sent.
        /// </summary>
        protected sealed class EventRecorder : IEventLogger
        {
            public readonly List<(string Name, Dictionary<string, string> Parameters)> Sent = new List<(string, Dictionary<string, string>)>();

            public Dictionary<string, string> Last => Sent[Sent.Count - 1].Parameters;

            public string LastName => Sent[Sent.Count - 1].Name;

            public void SendEvent(string eventName, Dictionary<string, string> parameters) => Sent.Add((eventName, parameters));
        }
    }
}
