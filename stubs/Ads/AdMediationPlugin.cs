// Stand-in for the native ad-mediation plugin (the LLMoPub* functions of the iOS/Android library and the mediated
// networks' SDKs). It takes the calls by their native names, keeps the callbacks it is given and answers as an ad
// network would, a frame later: a network reports back (an empty key makes it fail), the started SDK reports the
// consent status and requests each ad format, a requested ad becomes available, a shown ad reports its impression
// and (full-screen ads) closes, and a closed or expired ad is requested again. Every call and answer is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace AdMediation
{
    public static class AdMediationPlugin
    {
        // Ad types, results and consent statuses as the plugin numbers them.
        private const int Banner = 1 << 14, Interstitial = 1 << 15, RewardedVideo = 1 << 16;
        private const int Success = 0, Error = 1;
        private const int ConsentUnknown = 0, ConsentAccepted = 1, ConsentDeclined = 2, ConsentNotRequired = 3;
        private const string Version = "5.13.1";

        private static readonly string[] AdCallbackNames = { "AdRequested", "AdRespond", "AdShow", "AdHide", "AdClick", "AdExpire", "ImpressionData" };
        private static readonly Dictionary<int, (string Name, double Revenue)> Formats = new Dictionary<int, (string, double)>
        {
            [Banner] = ("banner", 0.0004), [Interstitial] = ("interstitial", 0.012), [RewardedVideo] = ("rewarded", 0.025)
        };

        private static readonly Dictionary<int, string> Loaded = new Dictionary<int, string>();
        private static readonly Dictionary<int, string> Shown = new Dictionary<int, string>();
        private static Delegate[] coreCallbacks = new Delegate[2];
        private static Delegate[] adCallbacks = new Delegate[7];
        private static bool? consent;
        private static bool started;
        private static int adCount;

        /// <summary>Whether the user's region needs consent; outside it the status is NotRequired.</summary>
        public static bool GdprApplies { get; set; } = true;

        public static void Call(string method, params object[] args) => Call<object>(method, args);

        public static T Call<T>(string method, params object[] args)
        {
            Console.WriteLine($"AdPlugin.{method}" + string.Concat(args.Select(a => " " + Format(a))));
            switch (method)
            {
                case "LLMoPubSetCoreCallbacks": coreCallbacks = args.Cast<Delegate>().ToArray(); break;
                case "LLMoPubSetAdCallbacks": adCallbacks = args.Cast<Delegate>().ToArray(); break;
                case "LLMoPubSetUserConsent":
                    consent = (bool)args[0];
                    if (started)
                    {
                        Later(ReportConsent);
                    }

                    break;
                case "LLMoPubManagerInit":
                    started = true;
                    Loaded.Clear();
                    Shown.Clear();
                    Later(() =>
                    {
                        ReportConsent();
                        foreach (int format in Formats.Keys)
                        {
                            Request(format);
                        }
                    });
                    break;
                case "LLMoPubManagerIsVideoAvailable": return (T)(object)Loaded.ContainsKey(RewardedVideo);
                case "LLMoPubManagerIsInterstitialAvailable": return (T)(object)Loaded.ContainsKey(Interstitial);
                case "LLMoPubBannerAvailable": return (T)(object)Loaded.ContainsKey(Banner);
                case "LLMoPubManagerShowVideo": Show(RewardedVideo); break;
                case "LLMoPubManagerShowInterstitial": Show(Interstitial); break;
                case "LLMoPubShowBanner": Show(Banner); break;
                case "LLMoPubHideBanner": Close(Banner); break;
                case "LLMoPubManagerVersion": return (T)(object)Version;
                default: throw new EntryPointNotFoundException(method);
            }

            return default;
        }

        /// <summary>A mediated network's own start with its keys; it answers onComplete, or onError when a key is empty.</summary>
        public static void InitializeNetwork(string network, IDictionary<string, object> configuration, Action onComplete, Action onError)
        {
            Console.WriteLine($"AdPlugin.InitializeNetwork {network} {Format(configuration)}");
            string missing = configuration.FirstOrDefault(pair => pair.Value == null || pair.Value as string == string.Empty).Key;
            Later(() =>
            {
                Console.WriteLine(missing == null ? $"AdPlugin -> {network} initialized" : $"AdPlugin -> {network} failed: no {missing}");
                (missing == null ? onComplete : onError)?.Invoke();
            });
        }

        /// <summary>The user taps the ad on screen.</summary>
        public static void ClickAd(int adType)
        {
            if (Shown.TryGetValue(adType, out string id))
            {
                Answer(4, adType, id);
            }
        }

        /// <summary>A loaded ad runs out of time before it is shown; a new one is requested.</summary>
        public static void ExpireAd(int adType)
        {
            if (Loaded.Remove(adType, out string id))
            {
                Answer(5, adType, 0, id);
                Request(adType);
            }
        }

        private static void ReportConsent()
        {
            int status = !GdprApplies ? ConsentNotRequired : consent == null ? ConsentUnknown : consent.Value ? ConsentAccepted : ConsentDeclined;
            Console.WriteLine($"AdPlugin -> ConsentStatusChanged {status}");
            coreCallbacks[1]?.DynamicInvoke(status, Success, string.Empty);
        }

        private static void Request(int adType)
        {
            string id = $"{Formats[adType].Name}-{++adCount}";
            Answer(0, adType, id);
            Later(() =>
            {
                Loaded[adType] = id;
                Answer(1, adType, 0, Success, string.Empty, id);
            });
        }

        private static void Show(int adType)
        {
            if (!Loaded.Remove(adType, out string id))
            {
                Answer(2, adType, Error, 0, "No ad loaded", string.Empty);
                return;
            }

            Shown[adType] = id;
            Answer(2, adType, Success, 0, string.Empty, id);
            Answer(6, adType, $"{{\"adunit_id\":\"{id}\",\"publisher_revenue\":{Formats[adType].Revenue.ToString(CultureInfo.InvariantCulture)}}}", id);
            if (adType != Banner)
            {
                Later(() => Close(adType));
            }
        }

        private static void Close(int adType)
        {
            if (Shown.Remove(adType, out string id))
            {
                Answer(3, adType, Success, string.Empty, id);
                Request(adType);
            }
        }

        private static void Answer(int callback, params object[] args)
        {
            Console.WriteLine($"AdPlugin -> {AdCallbackNames[callback]} {Formats[(int)args[0]].Name}" + string.Concat(args.Skip(1).Select(a => " " + Format(a))));
            adCallbacks[callback]?.DynamicInvoke(args);
        }

        private static void Later(Action answer)
        {
            if (SynchronizationContext.Current is SynchronizationContext context)
            {
                context.Post(_ => answer(), null);
            }
            else
            {
                answer();
            }
        }

        private static string Format(object value) => value switch
        {
            null => "null",
            string text => text,
            Delegate callback => callback.Method.Name,
            IDictionary dictionary => "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(k => $"{k}: {Format(dictionary[k])}")) + "}",
            IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]",
            IFormattable number => number.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString()
        };
    }
}
