/*
 * Tests the analytics service implementor through the SDK calls it writes to the captured log. The
 * checks cover the API key at Initialize with a single Success status, and a device id set before
 * start that is only sent after init. They also cover later calls being forwarded in order, and no
 * start at all when the settings asset is gone. Each test gets a new service, and the
 * constructor's handler collects the statuses it raises.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Modules.AmplitudeAnalytics;
using Modules.General.ServicesInitialization;
using Tests.Common;
using Xunit;

namespace Tests.Analytics
{
    public class AnalyticsTests : SceneTest
    {
        private readonly AmplitudeAnalyticsServiceImplementor service = new AmplitudeAnalyticsServiceImplementor();
        private readonly List<InitializationStatus> raised = new List<InitializationStatus>();

        public AnalyticsTests()
        {
            service.OnServiceInitialized += (sender, status) => raised.Add(status);
        }

        [Fact]
        public void StartInitializesTheSdkWithTheApiKeyAndReportsSuccess()
        {
            var log = CaptureLog();
            service.PreInitialize();
            service.Initialize();

            Assert.Contains("Amplitude.init demo-api-key", log.ToString());
            Assert.Equal(new[] { InitializationStatus.Success }, raised);
        }

        [Fact]
        public void DeviceIdGivenBeforeStartIsSentAfterIt()
        {
            var log = CaptureLog();
            // Before Initialize the id is held back, and after it the setUserId line must come
            // after the init line.
            service.SetDeviceId("early-device");
            Assert.DoesNotContain("early-device", log.ToString());

            service.Initialize();

            string text = log.ToString();
            Assert.True(text.IndexOf("Amplitude.setUserId early-device") > text.IndexOf("Amplitude.init"));
        }

        [Fact]
        public void CallsAfterStartReachTheSdk()
        {
            service.Initialize();
            var log = CaptureLog();

            service.SendEvent("level_start", new Dictionary<string, string> { ["level"] = "3" });
            service.SendEvent("app_open");
            service.SetUserProperty("tier", "gold");
            service.SetDeviceId("device-7");
            // Passing false for consent shows up as setOptOut True.
            service.SetUserConsent(false);

            // Splitting on NewLine and dropping empty entries must give exactly these five lines,
            // in the order of the calls.
            Assert.Equal(new[]
            {
                "Amplitude.logEvent level_start {level: 3}", "Amplitude.logEvent app_open", "Amplitude.setUserProperty tier gold",
                "Amplitude.setUserId device-7", "Amplitude.setOptOut True"
            }, log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void WithoutTheSettingsAssetNothingStarts()
        {
            // Destroys the settings instance and points the base directory at the test data folder
            // while Initialize runs. The original directory is restored in finally, even if
            // Initialize throws.
            UnityEngine.Object.DestroyImmediate(AmplitudeSettings.Instance);
            object baseDirectory = AppContext.GetData("APP_CONTEXT_BASE_DIRECTORY");
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", DataPath);
            var log = CaptureLog();
            try
            {
                service.Initialize();
            }
            finally
            {
                AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", baseDirectory);
            }

            // Neither an SDK line nor a status event appears, so Initialize stops without starting
            // anything.
            Assert.DoesNotContain("Amplitude.", log.ToString());
            Assert.Empty(raised);
        }
    }
}
