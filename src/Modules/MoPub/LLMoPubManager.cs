/*
 * Bridges game code and a native ad mediation plugin, calling native methods by name through
 * AdMediationPlugin.Call and turning native callbacks back into public static events. Initialize
 * registers the managed callbacks, fills a pending set with the configured adapter types and
 * starts each adapter's mediator. Each adapter's success or error callback removes its type from
 * that set, and once the set is empty the SDK init call runs after a delay. Native callbacks pass
 * plain ints and strings, which are cast to enums and re-raised inside LLException.Treat. The
 * static settings field must be filled through Initialize(MoPubSettings) before the parameterless
 * Initialize or the delayed start reads it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using AdMediation;
using AOT;
using Modules.General.Abstraction;
using Modules.General.Tools;
using UnityEngine;

namespace Modules.MoPub
{
    public sealed class LLMoPubManager
    {
        public static event Action OnUserConsentWindowShowed;
        
        public static event Action<bool, AdActionResultType, string> OnUserConsentStatusChange;
        
        public static event Action<AdModule, string, string, float> OnImpressionDataReceive;
        
        public static event Action<AdModule, string> OnAdRequested;
        
        public static event Action<AdModule, int, AdActionResultType, string, string> OnAdRespond;
        
        public static event Action<AdModule, AdActionResultType, int, string, string> OnMoPubAdShow;
        
        public static event Action<AdModule, AdActionResultType, string, string> OnMoPubAdHide;
        
        public static event Action<AdModule, string> OnMoPubAdClick;
        
        public static event Action<AdModule, int, string> OnMoPubAdExpire;

        /// <summary>
        /// Path handed to JsonXPath.SelectValue in ImpressionDataReceive to read the revenue figure
        /// out of the impression JSON.
        /// </summary>
        private const string RevenueJsonParameterName = "//publisher_revenue";

        /// <summary>
        /// These constants are the method names passed to AdMediationPlugin.Call; each public
        /// wrapper below maps to exactly one of them.
        /// </summary>
        private const string METHOD_INIT = "LLMoPubManagerInit";
        
        private const string METHOD_SET_USER_CONSENT = "LLMoPubSetUserConsent";

        private const string METHOD_SET_CORE_CALLBACKS = "LLMoPubSetCoreCallbacks";

        private const string METHOD_SET_AD_CALLBACKS = "LLMoPubSetAdCallbacks";
        
        private const string METHOD_IS_VIDEO_AVAILABLE = "LLMoPubManagerIsVideoAvailable";

        private const string METHOD_IS_INTERSTITIAL_AVAILABLE = "LLMoPubManagerIsInterstitialAvailable";
        
        private const string METHOD_SHOW_VIDEO = "LLMoPubManagerShowVideo";

        private const string METHOD_SHOW_INTERSTITIAL = "LLMoPubManagerShowInterstitial";

        private const string METHOD_IS_BANNER_AVAILABLE = "LLMoPubBannerAvailable";
        
        private const string METHOD_SHOW_BANNER = "LLMoPubShowBanner";
        
        private const string METHOD_HIDE_BANNER = "LLMoPubHideBanner";

        private const string METHOD_GET_VERSION = "LLMoPubManagerVersion";

        /// <summary>
        /// Raised when no adapter is left pending; the static constructor subscribes
        /// StartSdkAfterDelay, so raising it is what starts the SDK.
        /// </summary>
        private static event Action OnAllAdaptersInitialized;

        private static bool isConsentSpecified = false;
        
        /// <summary>
        /// In milliseconds. The MoPubInitializationDelay setter keeps this value above zero.
        /// </summary>
        private static int moPubInitializationDelay = 2000;

        /// <summary>
        /// Assigned only by Initialize(MoPubSettings); if the parameterless Initialize runs first,
        /// reading settings.Adapters on a null field throws.
        /// </summary>
        private static MoPubSettings settings;

        /// <summary>
        /// Adapter types that have not yet reported. Being a set, two adapters of the same type
        /// count once, and the first report for that type clears it.
        /// </summary>
        private static readonly HashSet<MoPubAdapterType> adaptersToInitialize = new HashSet<MoPubAdapterType>();

        /// <summary>
        /// The static constructor runs before any member is first used, so the subscription already
        /// exists by the time Initialize can raise the event.
        /// </summary>
        static LLMoPubManager()
        {
            OnAllAdaptersInitialized += StartSdkAfterDelay;
        }

        public static bool IsVideoAvailable
        {
            get
            {
                return AdMediationPlugin.Call<bool>(METHOD_IS_VIDEO_AVAILABLE);
            }
        }

        public static bool IsInterstitialAvailable
        {
            get
            {
                return AdMediationPlugin.Call<bool>(METHOD_IS_INTERSTITIAL_AVAILABLE);
            }
        }

        public static bool IsBannerAvailable
        {
            get
            {
                return AdMediationPlugin.Call<bool>(METHOD_IS_BANNER_AVAILABLE);
            }
        }

        public static string SDKVersion
        {
            get
            {
                return AdMediationPlugin.Call<string>(METHOD_GET_VERSION);
            }
        }

        /// <summary>
        /// Changes only when the native side reports Accepted or NotRequired; any other status
        /// leaves the previous value, the enum default before any report.
        /// </summary>
        public static MoPubConsentStatus CurrentConsentStatus { get; private set; }
        
        public static int MoPubInitializationDelay
        {
            get
            {
                return moPubInitializationDelay;
            } 
            set
            {
                // Zero or negative input falls back to the default: setting -500 or 0 stores 2000,
                // while 1500 is kept as 1500.
                moPubInitializationDelay = value > 0 ? value : 2000;
            }
        }

        public static void SetUserConsent(bool isConsentAvailable)
        {
            isConsentSpecified = true;

            AdMediationPlugin.Call(METHOD_SET_USER_CONSENT, isConsentAvailable);
        }

        public static void InitializeWithABTestData(MoPubAbTestKeysData moPubAbTestKeysData)
        {
            Initialize(moPubAbTestKeysData.moPubSettings);
        }
        
        public static void Initialize(MoPubSettings moPubSettings)
        {
            settings = moPubSettings;
            Initialize();
        }

        /// <summary>
        /// Registers the callbacks and starts each adapter's network; the SDK starts once every
        /// adapter has reported.
        /// </summary>
        public static void Initialize()
        {
            // Callbacks are registered before any adapter starts, so native events raised during
            // adapter or SDK startup already have a managed target. The MonoPInvokeCallback
            // attributes mark these static methods as callable from native code under AOT
            // compilation.
            AdMediationPlugin.Call(METHOD_SET_CORE_CALLBACKS, new Action(ConsentWindowShowed), new Action<int, int, string>(ConsentStatusChanged));
            AdMediationPlugin.Call(METHOD_SET_AD_CALLBACKS,
                new Action<int, string>(AdRequested),
                new Action<int, int, int, string, string>(AdRespond),
                new Action<int, int, int, string, string>(AdShow),
                new Action<int, int, string, string>(AdHide),
                new Action<int, string>(AdClick),
                new Action<int, int, string>(AdExpire),
                new Action<int, string, string>(ImpressionDataReceive));

            // Clearing first lets a repeated Initialize start from a fresh pending set instead of
            // mixing in types left from an earlier run.
            adaptersToInitialize.Clear();
            adaptersToInitialize.UnionWith(settings.Adapters.Select(adapter => adapter.AdapterType));

            // With no adapters no completion callback will ever arrive to empty the set, so the
            // SDK start is triggered directly here.
            if (adaptersToInitialize.Count == 0)
            {
                OnAllAdaptersInitialized?.Invoke();
            }

            // The pending set is fully filled before this loop, so even an adapter that reports
            // synchronously inside Initialize cannot empty it while others are still unstarted.
            foreach (var adapter in settings.Adapters)
            {
                MoPubMediatorInitializer.ForAdapter(adapter.AdapterType)
                    .Initialize(adapter.AdapterDictionaryInfo, MoPubMediatorCompleteCallback, MoPubMediatorErrorCallback);
            }
        }

        public static void ShowVideo()
        {
            AdMediationPlugin.Call(METHOD_SHOW_VIDEO);
        }

        public static void ShowInterstitial()
        {
            AdMediationPlugin.Call(METHOD_SHOW_INTERSTITIAL);
        }

        public static void ShowBanner()
        {
            AdMediationPlugin.Call(METHOD_SHOW_BANNER);
        }
        
        public static void HideBanner()
        {
            AdMediationPlugin.Call(METHOD_HIDE_BANNER);
        }

        /// <summary>
        /// Waits MoPubInitializationDelay milliseconds, then starts the SDK with the modules, their
        /// ids and the adapters' configuration classes.
        /// </summary>
        private static async void StartSdkAfterDelay()
        {
            // Initialize returns before this delay ends. Because the method is async void, an
            // exception thrown after the await does not reach any caller.
            await Task.Delay(MoPubInitializationDelay);

            // Adapter configuration class names follow the order of settings.Adapters, one per
            // entry. The custom banner size goes across as separate x and y values.
            AdMediationPlugin.Call(METHOD_INIT,
                settings.GetModuleIds(),
                settings.GetModules(),
                settings.GetAllSelectedModules(),
                settings.GetCustomAdaptersNames(),
                settings.Adapters.Select(adapter => adapter.GetAdapterConfigurationClassName()).ToArray(),
                settings.IsTestModeActive,
                settings.BannerSettings.isNeedUseSafeArea,
                settings.BannerSettings.customBannerSize.x,
                settings.BannerSettings.customBannerSize.y,
                settings.IsNeedShowUserConsentDialog);
        }

        [MonoPInvokeCallback(typeof(Action))]
        private static void ConsentWindowShowed()
        {
            LLException.Treat(() => OnUserConsentWindowShowed?.Invoke());
        }
        
        [MonoPInvokeCallback(typeof(Action<int, int, string>))]
        private static void ConsentStatusChanged(int consentStatus, int responseType, string errorDescription)
        {
            LLException.Treat(() =>
            {
                var moPubConsentStatus = (MoPubConsentStatus) consentStatus;
                var actionResultType = (AdActionResultType) responseType;

                // True only for Accepted or NotRequired. The int cast does not check the value, so
                // a number outside the enum simply yields false.
                var isConfirmed = moPubConsentStatus is MoPubConsentStatus.Accepted or MoPubConsentStatus.NotRequired;
                
                if (isConfirmed)
                {
                    CurrentConsentStatus = moPubConsentStatus;
                }
                
                OnUserConsentStatusChange?.Invoke(isConfirmed, actionResultType, errorDescription);
            });
        }

        [MonoPInvokeCallback(typeof(Action<int, string, string>))]
        private static void ImpressionDataReceive(int adType, string impressionJsonData, string adIdentifier)
        {
            LLException.Treat(() =>
            {
                var adModule = (AdModule) adType;
                
                var adModuleName = adModule.ToString();
                
                var revenueText = JsonXPath.SelectValue(impressionJsonData, RevenueJsonParameterName);
                // A missing value gives -1. InvariantCulture makes "0.0015" parse with a dot on
                // any device locale. Text that is not a number makes float.Parse throw inside
                // Treat, so the event is not raised.
                var revenue = revenueText != null ? float.Parse(revenueText, CultureInfo.InvariantCulture) : -1f;

                OnImpressionDataReceive?.Invoke(adModule, adModuleName, adIdentifier, revenue);

            });
        }

        [MonoPInvokeCallback(typeof(Action<int, string>))]
        private static void AdRequested(int adType, string adIdentifier)
        {
            LLException.Treat(() =>
            {
                var adModule = (AdModule) adType;
                
                OnAdRequested?.Invoke(adModule, adIdentifier);
            });
        }

        [MonoPInvokeCallback(typeof(Action<int, int, int, string, string>))]
        private static void AdRespond(int adType, int adDelay, int adResponseType, string errorDescription, string adIdentifier)
        {
            LLException.Treat(() =>
            {
                var adModule = (AdModule) adType;
                var actionResultType = (AdActionResultType) adResponseType;

                OnAdRespond?.Invoke(adModule, adDelay, actionResultType, errorDescription, adIdentifier);
            });
        }

        [MonoPInvokeCallback(typeof(Action<int, int, int, string, string>))]
        private static void AdShow(int adType, int adResponseType, int adDelay, string errorDescription, string adIdentifier)
        {
            LLException.Treat(() =>
            {
                var adModule = (AdModule) adType;
                var actionResultType = (AdActionResultType) adResponseType;
                
                OnMoPubAdShow?.Invoke(adModule, actionResultType, adDelay, errorDescription, adIdentifier);
            });
        }

        [MonoPInvokeCallback(typeof(Action<int, int, string, string>))]
        private static void AdHide(int adType, int adResponseType, string errorDescription, string adIdentifier)
        {
            LLException.Treat(() =>
            {
                var adModule = (AdModule) adType;
                var actionResultType = (AdActionResultType) adResponseType;
                
                OnMoPubAdHide?.Invoke(adModule, actionResultType, errorDescription, adIdentifier);
            });
        }

        [MonoPInvokeCallback(typeof(Action<int, string>))]
        private static void AdClick(int adType, string adIdentifier)
        {
            LLException.Treat(() =>
            {
                var adModule = (AdModule) adType;
                
                OnMoPubAdClick?.Invoke(adModule, adIdentifier);
            });
        }

        [MonoPInvokeCallback(typeof(Action<int, int, string>))]
        private static void AdExpire(int adType, int delay, string adIdentifier)
        {
            LLException.Treat(() =>
            {
                var adModule = (AdModule) adType;
                
                OnMoPubAdExpire?.Invoke(adModule, delay, adIdentifier);
            });
        }

        [MonoPInvokeCallback(typeof(Action<int>))]
        private static void MoPubMediatorCompleteCallback(int adapterType)
        {
            LLException.Treat(() =>
            {
                var moPubAdapterType = (MoPubAdapterType) adapterType;
                
                CheckAdaptersToInitializeLeft(moPubAdapterType);
            });
        }

        [MonoPInvokeCallback(typeof(Action<int>))]
        private static void MoPubMediatorErrorCallback(int adapterType)
        {
            LLException.Treat(() =>
            {
                var moPubAdapterType = (MoPubAdapterType) adapterType;
                
                CheckAdaptersToInitializeLeft(moPubAdapterType);
            });
        }

        private static void CheckAdaptersToInitializeLeft(MoPubAdapterType moPubAdapterType)
        {
            // Remove returns false for a type that is no longer pending, such as a second report
            // for one type. So the start event fires once, on the report that empties the set, and
            // later repeats do nothing.
            if (adaptersToInitialize.Remove(moPubAdapterType) && adaptersToInitialize.Count == 0)
            {
                OnAllAdaptersInitialized?.Invoke();
            }
        }
    }
}
