/*
 * Tests the ad mediation layer after the constructor has served and started an A/B manifest with
 * app ids for each network, so every test reads those ids. It covers how settings are built from
 * the A/B keys and from an adapter field on the shared settings instance. It covers the order in
 * which Initialize starts each adapter and then starts the SDK after MoPubInitializationDelay,
 * which waits for failed adapters too. It covers the service implementor, whose modules show, hide
 * and expire ads and report consent changes. Assertions read the captured log lines.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using AbTest;
using AdMediation;
using Modules.General.Abstraction;
using Modules.General.ServicesInitialization;
using Modules.MoPub;
using Tests.AbTest;
using UnityEngine;
using Xunit;

namespace Tests.Ads
{
    public class AdsTests : AbTestFixture
    {
        /// <summary>
        /// Holds every InitializationStatus the service raises; StartService fills it and trims it
        /// to the newest entry.
        /// </summary>
        private readonly List<InitializationStatus> statuses = new List<InitializationStatus>();

        public AdsTests()
        {
            Serve("{\"Name\":\"t\",\"GroupId\":\"A\",\"Rank\":1,\"Data\":{\"TopOnAppId\":\"topon-a1\",\"FyberAppId\":\"fyber-f1\",\"TencentAppId\":\"gdt-t1\"}}");
            Wait(new AbTestService().InitializeAsync(WebSettings()));
            // A delay of 10 keeps most tests short. One test raises it to 150 and checks that at
            // least 120 ms pass.
            LLMoPubManager.MoPubInitializationDelay = 10;
            // These static flags stay set until a test changes them; the consent theory overrides
            // GdprApplies for each row.
            AdMediationPlugin.GdprApplies = true;
        }

        [Fact]
        public void SettingsWithAbKeysGiveSelectedAdaptersModulesIdsAndCustomNames()
        {
            // With default keys the result is six adapters and two modules whose ids come from the
            // served manifest in module order. The last two adapter names count as custom.
            LLMoPubSettings.SetAbTestKeysData(new MoPubAbTestKeysData());
            MoPubSettings settings = LLMoPubSettings.GetMoPubSettings();

            Assert.Equal(new[] { "adColonyMoPubAdapter", "adMobMoPubAdapter", "applovinMoPubAdapter", "unityAdsMoPubAdapter", "pangleMoPubAdapter", "fyberMoPubAdapter" },
                settings.Adapters.Select(adapter => adapter.AdapterName));
            Assert.Equal(new[] { AdModule.TopOn, AdModule.Fyber }, settings.GetModules());
            // GetAllSelectedModules is the flag union of the modules that GetModules lists.
            Assert.Equal(AdModule.TopOn | AdModule.Fyber, settings.GetAllSelectedModules());
            Assert.Equal(new[] { "topon-a1", "fyber-f1" }, settings.GetModuleIds());
            Assert.Equal(new[] { "pangleMoPubAdapter", "fyberMoPubAdapter" }, settings.GetCustomAdaptersNames());
            Assert.True(settings.IsTestModeActive);
            Assert.Equal(new Vector2(320, 50), settings.BannerSettings.customBannerSize);
        }

        [Fact]
        public void AnAssignedTencentAdapterIsSelectedAsCustomAndAddsItsModule()
        {
            // Assigned on the shared Instance and cleared in finally so later tests don't see it.
            LLMoPubSettings.Instance.tencentMoPubAdapter = new TencentMoPubAdapter("gdt-app", "action-1", "secret");
            try
            {
                // Null keys still build settings. The assigned adapter counts as custom and adds
                // its module, and that module's manifest id sits between the other two ids.
                LLMoPubSettings.SetAbTestKeysData(null);
                MoPubSettings settings = LLMoPubSettings.GetMoPubSettings();

                Assert.Contains("tencentMoPubAdapter", settings.GetCustomAdaptersNames());
                Assert.Equal(new[] { "topon-a1", "gdt-t1", "fyber-f1" }, settings.GetModuleIds());
                Assert.Equal(AdModule.TopOn | AdModule.Tencent | AdModule.Fyber, settings.GetAllSelectedModules());
            }
            finally
            {
                LLMoPubSettings.Instance.tencentMoPubAdapter = null;
            }
        }

        /// <summary>
        /// A non-empty remote name replaces the bundled configuration class name, while empty and
        /// null both fall back to the bundled one.
        /// </summary>
        [Theory]
        [InlineData("remote.ColonyConfiguration", "remote.ColonyConfiguration")]
        [InlineData("", "com.mopub.mobileads.ColonyAdapterConfiguration")]
        [InlineData(null, "com.mopub.mobileads.ColonyAdapterConfiguration")]
        public void RemoteClassNameOverridesTheBundledOne(string remote, string expected)
        {
            LLMoPubSettings.SetAbTestKeysData(new MoPubAbTestKeysData { ColonyClassName = remote });

            Assert.Equal(expected, LLMoPubSettings.GetMoPubSettings().Adapters.OfType<AdColonyMoPubAdapter>().Single().GetAdapterConfigurationClassName());
        }

        [Fact]
        public void StartRunsTheAdaptersThenStartsTheSdkAfterTheDelay()
        {
            // With a 150 ms delay the adapter start lines appear after one frame, but the SDK init
            // line only appears later, at least 120 ms after that frame.
            LLMoPubManager.MoPubInitializationDelay = 150;
            LLMoPubSettings.SetAbTestKeysData(new MoPubAbTestKeysData { ColonyClassName = "remote.Colony" });
            var log = CaptureLog();

            LLMoPubManager.Initialize(LLMoPubSettings.GetMoPubSettings());
            Engine.Frame();
            var watch = Stopwatch.StartNew();

            Assert.Contains("AdPlugin.InitializeNetwork AdColony {appId: app7f3c1e, allZoneIds: [vz1a2b3c, vz4d5e6f]}", log.ToString());
            Assert.Contains("AdPlugin -> Fyber initialized", log.ToString());
            Assert.DoesNotContain("LLMoPubManagerInit", log.ToString());
            Assert.True(Engine.RunUntil(() => log.ToString().Contains("LLMoPubManagerInit")));
            Assert.True(watch.ElapsedMilliseconds >= 120);
            // The init line lists, in order: module ids, modules, their flag text, custom adapter
            // names, and configuration class names with the remote override first. It ends with
            // flags and the 320 by 50 banner size.
            Assert.Contains("AdPlugin.LLMoPubManagerInit [topon-a1, fyber-f1] [TopOn, Fyber] TopOn, Fyber [pangleMoPubAdapter, fyberMoPubAdapter] " +
                "[remote.Colony, google, applovin, unityads, bytedance, inmobi] True True 320 50 False", log.ToString());
        }

        [Fact]
        public void EveryAdapterTypeStartsWithItsDictionaryAndTheSdkWaitsForAllIncludingFailures()
        {
            // Replaces the adapters with one of each type; the last one gets an empty id.
            LLMoPubSettings.SetAbTestKeysData(null);
            MoPubSettings settings = LLMoPubSettings.GetMoPubSettings();
            settings.Adapters = new List<MoPubAdapter>
            {
                new AdColonyMoPubAdapter("c1", new[] { "z1" }), new AdMobMoPubAdapter("m1", true), new ApplovinMoPubAdapter("l1"),
                new ChartboostMoPubAdapter("cb1", "sig1"), new FacebookMoPubAdapter(), new FyberMoPubAdapter("f1"),
                new TencentMoPubAdapter("t1", "u1", "s1"), new IronSourceMoPubAdapter("i1"), new MintegralMoPubAdapter("mi1", "mk1"),
                new PangleMoPubAdapter("p1"), new UnityAdsMoPubAdapter("g1"), new VungleMoPubAdapter("")
            };
            var log = CaptureLog();

            LLMoPubManager.Initialize(settings);
            Assert.True(Engine.RunUntil(() => log.ToString().Contains("LLMoPubManagerInit")));

            string text = log.ToString();
            string[] starts =
            {
                "AdColony {appId: c1, allZoneIds: [z1]}", "Admob {appId: m1, npa: True}", "Applovin {sdkKey: l1}",
                "Chartboost {appId: cb1, appSignature: sig1}", "Facebook {}", "Fyber {appId: f1}", "Tencent {appId: t1, userActionId: u1, secretKey: s1}",
                "IronSource {applicationKey: i1}", "Mintegral {appId: mi1, appKey: mk1}", "Pangle {appId: p1}", "UnityAds {gameId: g1}", "Vungle {appId: }"
            };
            Assert.All(starts, start => Assert.Contains("AdPlugin.InitializeNetwork " + start, text));
            // Twelve adapters start and eleven report initialized. The one with an empty id fails,
            // and the SDK init line must come after that failure.
            Assert.Equal(11, text.Split('\n').Count(line => line.EndsWith(" initialized")));
            // The check failed > 0 also rules out -1, which IndexOf returns when the text is not
            // found.
            int failed = text.IndexOf("AdPlugin -> Vungle failed: no appId");
            Assert.True(failed > 0 && text.IndexOf("LLMoPubManagerInit") > failed);
        }

        [Fact]
        public void WithNoAdapterTheSdkStillStartsAfterTheDelay()
        {
            LLMoPubSettings.SetAbTestKeysData(null);
            MoPubSettings settings = LLMoPubSettings.GetMoPubSettings();
            // With an empty list there is no adapter to wait for, yet the SDK still starts only
            // after the delay, with empty custom and class lists.
            settings.Adapters = new List<MoPubAdapter>();
            var log = CaptureLog();

            LLMoPubManager.Initialize(settings);

            // Checked straight after Initialize, before any frame runs.
            Assert.DoesNotContain("LLMoPubManagerInit", log.ToString());
            Assert.True(Engine.RunUntil(() => log.ToString().Contains("AdPlugin.LLMoPubManagerInit [topon-a1, fyber-f1] [TopOn, Fyber] TopOn, Fyber [] []")));
        }

        [Fact]
        public void ServiceStartsAndItsModulesShowAndHideAdsAndRaiseTheirEvents()
        {
            // StartService returns only once every module has an ad loaded, and it leaves just the
            // newest status in statuses.
            var service = StartService(out var video, out var interstitial, out var banner);
            var events = new List<string>();
            video.OnAdShow += (module, result, delay, error, id) => events.Add($"show {result}");
            video.OnImpressionDataReceive += (module, name, id, revenue) => events.Add($"impression {name} {revenue}");
            video.OnAdHide += (module, result, error, id) => events.Add($"hide {result}");
            video.OnAdRequested += (module, id) => events.Add("requested");
            video.OnAdRespond += (module, delay, result, error, id) => events.Add($"respond {result}");
            interstitial.OnAdShow += (module, result, delay, error, id) => events.Add($"interstitial show {result} {error}");
            interstitial.OnAdExpire += (module, delay, id) => events.Add("interstitial expire");
            banner.OnAdClick += (module, id) => events.Add("banner click");
            banner.OnAdHide += (module, result, error, id) => events.Add($"banner hide {result}");

            Assert.Equal(new[] { InitializationStatus.Success }, statuses);
            Assert.True(LLMoPubManager.IsVideoAvailable);
            // Showing the video makes it unavailable until it reloads. The events come in this
            // order: show, impression, hide, then request and response for the next ad.
            service.ShowVideo();
            Assert.False(video.IsVideoAvailable);
            Assert.True(Engine.RunUntil(() => video.IsVideoAvailable));
            Assert.Equal(new[] { "show Success", "impression RewardedVideo 0.025", "hide Success", "requested", "respond Success" }, events);

            events.Clear();
            // Expiring the interstitial through the plugin makes it unavailable, so showing it
            // raises an error event instead.
            AdMediationPlugin.ExpireAd((int)AdModule.Interstitial);
            Assert.False(interstitial.IsInterstitialAvailable);
            interstitial.ShowInterstitial("level_end");
            banner.ShowBanner("bottom");
            // The click and the hide raise their events at once, since they are asserted before
            // any RunUntil pumps the engine.
            AdMediationPlugin.ClickAd((int)AdModule.Banner);
            service.HideBanner();
            Assert.Equal(new[] { "interstitial expire", "interstitial show Error No ad loaded", "banner click", "banner hide Success" }, events);
            Assert.True(Engine.RunUntil(() => interstitial.IsInterstitialAvailable && banner.IsBannerAvailable));
        }

        /// <summary>
        /// When GDPR applies and consent is given, the status is Accepted and confirmed. When it
        /// applies without consent, it stays Accepted but is not confirmed. When it doesn't apply,
        /// the status is NotRequired and confirmed whatever the consent.
        /// </summary>
        [Theory]
        [InlineData(true, true, true, MoPubConsentStatus.Accepted)]
        [InlineData(true, false, false, MoPubConsentStatus.Accepted)]
        [InlineData(false, false, true, MoPubConsentStatus.NotRequired)]
        public void ConsentIsConfirmedOnlyWhenAcceptedOrNotRequired(bool gdprApplies, bool consent, bool confirmed, MoPubConsentStatus expected)
        {
            var service = StartService(out _, out _, out _);
            var reports = new List<bool>();
            LLMoPubManager.OnUserConsentStatusChange += (isConfirmed, result, error) => reports.Add(isConfirmed);
            // StartService has already given consent, so every row starts from Accepted.
            Assert.Equal(MoPubConsentStatus.Accepted, LLMoPubManager.CurrentConsentStatus);
            var log = CaptureLog();

            AdMediationPlugin.GdprApplies = gdprApplies;
            service.SetUserConsent(consent);
            Assert.True(Engine.RunUntil(() => reports.Count > 0));

            Assert.Contains("AdPlugin.LLMoPubSetUserConsent " + consent, log.ToString());
            Assert.Equal(confirmed, reports.Single());
            Assert.Equal(expected, LLMoPubManager.CurrentConsentStatus);
            // The newest raised status is still Success after the consent change.
            Assert.Equal(InitializationStatus.Success, statuses.Last());
        }

        /// <summary>
        /// Runs pre-initialize, then consent, then initialize, and attaches the status handler only
        /// after Initialize. It then pumps until there is at least one status and all three modules
        /// have an ad.
        /// </summary>
        private MoPubAdvertisingServiceImplementor StartService(out MoPubRewardedVideoModuleImplementor video,
            out MoPubInterstitialModuleImplementor interstitial, out MoPubBannerModuleImplementor banner)
        {
            var service = new MoPubAdvertisingServiceImplementor(new MoPubAbTestKeysData());
            service.PreInitialize();
            service.SetUserConsent(true);
            service.Initialize();
            service.OnServiceInitialized += (sender, status) => statuses.Add(status);
            video = service.SupportedAdsModules.OfType<MoPubRewardedVideoModuleImplementor>().Single();
            interstitial = service.SupportedAdsModules.OfType<MoPubInterstitialModuleImplementor>().Single();
            banner = service.SupportedAdsModules.OfType<MoPubBannerModuleImplementor>().Single();
            // A lambda can't capture out parameters, so they are copied into a tuple that it can
            // capture.
            var modules = (video, interstitial, banner);
            Assert.True(Engine.RunUntil(() => statuses.Count > 0 && modules.video.IsVideoAvailable && modules.interstitial.IsInterstitialAvailable && modules.banner.IsBannerAvailable));
            // Drops all but the newest status, so each test starts with exactly one entry.
            statuses.RemoveRange(0, statuses.Count - 1);
            return service;
        }
    }
}
