/*
 * Picks and runs a per-network startup step for MoPub mediation. The static ForAdapter factory
 * returns a new subclass instance for each MoPubAdapterType value it knows. Each subclass's
 * Initialize passes its own adapter type and the caller's dictionary to the protected
 * InitializeNetwork helper, which hands them to AdMediationPlugin.InitializeNetwork under the
 * enum's name. Several overrides first index required keys, so a missing key throws before the
 * plugin is called. No state is shared between instances, and the optional callbacks receive the
 * adapter type as an int when the plugin reports back.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Modules.General.Abstraction;
using Modules.General.Tools;
using AdMediation;

namespace Modules.MoPub
{
    /// <summary>
    /// Reads no keys itself, so an AdMob dictionary reaches the plugin without any check here.
    /// </summary>
    public class MoPubAdMobInitializer : MoPubMediatorInitializer
    {
        public override void Initialize(Dictionary<string, object> adapterInfoDictionary, [Optional] Action<int> completeCallback, [Optional] Action<int> errorCallback)
        {
            InitializeNetwork(MoPubAdapterType.Admob, adapterInfoDictionary, completeCallback, errorCallback);
        }
    }

    /// <summary>
    /// Same pattern as AdMob: the dictionary is forwarded without inspection, tagged as Applovin.
    /// </summary>
    public class MoPubApplovinInitializer : MoPubMediatorInitializer
    {
        public override void Initialize(Dictionary<string, object> adapterInfoDictionary, [Optional] Action<int> completeCallback, [Optional] Action<int> errorCallback)
        {
            InitializeNetwork(MoPubAdapterType.Applovin, adapterInfoDictionary, completeCallback, errorCallback);
        }
    }

    public class MoPubChartboostInitializer : MoPubMediatorInitializer
    {
        public override void Initialize(Dictionary<string, object> adapterInfoDictionary, [Optional] Action<int> completeCallback, [Optional] Action<int> errorCallback)
        {
            // Select is lazy, so these projections are never enumerated and format no strings.
            var quotedPairs = adapterInfoDictionary.Select(pair => $"'{pair.Key}','{pair.Value}'");
            // The same pairs written JSON-style, e.g. key appId and value 42 give "appId":"42".
            var jsonPairs = adapterInfoDictionary.Select(pair => $"\"{pair.Key}\":\"{pair.Value}\"");
            // The plugin receives the original dictionary of objects, not the quoted strings built
            // above.
            InitializeNetwork(MoPubAdapterType.Chartboost, adapterInfoDictionary, completeCallback, errorCallback);
        }
    }

    public class MoPubFacebookInitializer : MoPubMediatorInitializer
    {
        public override void Initialize(Dictionary<string, object> adapterInfoDictionary, [Optional] Action<int> completeCallback, [Optional] Action<int> errorCallback)
        {
            // Value is turned into text by interpolation, so a null value gives an empty string
            // between the quotes and an array gives its type name.
            var jsonPairs = adapterInfoDictionary.Select(pair => $"\"{pair.Key}\":\"{pair.Value}\"");
            var jsonPairsCopy = adapterInfoDictionary.Select(pair => $"\"{pair.Key}\":\"{pair.Value}\"");
            // As with Chartboost, the raw dictionary is what the plugin sees.
            InitializeNetwork(MoPubAdapterType.Facebook, adapterInfoDictionary, completeCallback, errorCallback);
        }
    }

    
    /// <summary>
    /// Forwards the dictionary under the Fyber name with no required keys.
    /// </summary>
    public class MoPubFyberInitializer : MoPubMediatorInitializer
    {
        public override void Initialize(Dictionary<string, object> adapterInfoDictionary, [Optional] Action<int> completeCallback, [Optional] Action<int> errorCallback)
        {
            InitializeNetwork(MoPubAdapterType.Fyber, adapterInfoDictionary, completeCallback, errorCallback);
        }
    }
    
    /// <summary>
    /// Doubles as the factory and the common base; calling Initialize on an instance of this class
    /// itself starts no network.
    /// </summary>
    public class MoPubMediatorInitializer : IMoPubMediatorInitializer
    {
        /// <summary>
        /// Maps each adapter type to a fresh initializer, and every call returns a new instance.
        /// </summary>
        public static IMoPubMediatorInitializer ForAdapter(MoPubAdapterType adapterType)
        {
            // For example, ForAdapter(MoPubAdapterType.UnityAds) yields a new
            // MoPubUnityAdsInitializer, whose Initialize then requires a "gameId" key.
            switch (adapterType)
            {
                case MoPubAdapterType.AdColony: return new MoPubAdColonyInitializer();
                case MoPubAdapterType.Admob: return new MoPubAdMobInitializer();
                case MoPubAdapterType.Applovin: return new MoPubApplovinInitializer();
                case MoPubAdapterType.Chartboost: return new MoPubChartboostInitializer();
                case MoPubAdapterType.Facebook: return new MoPubFacebookInitializer();
                case MoPubAdapterType.Fyber: return new MoPubFyberInitializer();
                case MoPubAdapterType.Tencent: return new MoPubTencentInitializer();
                case MoPubAdapterType.IronSource: return new MoPubIronSourceInitializer();
                case MoPubAdapterType.Mintegral: return new MoPubMintegralInitializer();
                case MoPubAdapterType.Pangle: return new MoPubPangleInitializer();
                case MoPubAdapterType.UnityAds: return new MoPubUnityAdsInitializer();
                case MoPubAdapterType.Vungle: return new MoPubVungleInitializer();
                // Any enum value without a case, including one added later, throws here rather
                // than falling back to the base initializer.
                default: throw new ArgumentOutOfRangeException($"Mediator name is not known : {adapterType}");
            }
        }

        /// <summary>
        /// The base does nothing; each override starts its own network through InitializeNetwork.
        /// </summary>
        public virtual void Initialize(Dictionary<string, object> adapterInfoDictionary, [Optional] Action<int> completeCallback, [Optional] Action<int> errorCallback)
        {
        }

        /// <summary>
        /// Starts the network with the adapter's keys; its answer reaches completeCallback or
        /// errorCallback with the adapter type.
        /// </summary>
        protected static void InitializeNetwork(MoPubAdapterType adapterType, Dictionary<string, object> adapterInfoDictionary, Action<int> completeCallback, Action<int> errorCallback)
        {
            // ToString gives the enum member name, so UnityAds is sent as "UnityAds"; the casts
            // hand the enum's numeric value to the callbacks, and ?. means a callback left null is
            // skipped rather than throwing. Each lambda captures adapterType, so a callback fired
            // later still reports the type this call was made for.
            AdMediationPlugin.InitializeNetwork(adapterType.ToString(), adapterInfoDictionary,
                () => completeCallback?.Invoke((int) adapterType), () => errorCallback?.Invoke((int) adapterType));
        }
    }
    
    /// <summary>
    /// Forwards under the Tencent name; no keys are checked before the plugin call.
    /// </summary>
    public class MoPubTencentInitializer : MoPubMediatorInitializer
    {
        public override void Initialize(Dictionary<string, object> adapterInfoDictionary, [Optional] Action<int> completeCallback, [Optional] Action<int> errorCallback)
        {
            InitializeNetwork(MoPubAdapterType.Tencent, adapterInfoDictionary, completeCallback, errorCallback);
        }
    }
    
    /// <summary>
    /// Forwards without reading any key from the dictionary.
    /// </summary>
    public class MoPubIronSourceInitializer : MoPubMediatorInitializer
    {
        private const string ApplicationKey = "applicationKey";

        public override void Initialize(Dictionary<string, object> adapterInfoDictionary, [Optional] Action<int> completeCallback, [Optional] Action<int> errorCallback)
        {
            InitializeNetwork(MoPubAdapterType.IronSource, adapterInfoDictionary, completeCallback, errorCallback);
        }
    }
    
    /// <summary>
    /// Requires both "appId" and "appKey"; if both are missing, the exception comes from the
    /// "appId" lookup because it runs first.
    /// </summary>
    public class MoPubMintegralInitializer : MoPubMediatorInitializer
    {
        private const string AppId = "appId";
        private const string AppKey = "appKey";
        
        public override void Initialize(Dictionary<string, object> adapterInfoDictionary, [Optional] Action<int> completeCallback, [Optional] Action<int> errorCallback)
        {
            // Both keys must be present or indexing throws KeyNotFoundException before the second
            // read.
            var appId = adapterInfoDictionary[AppId];
            var appKey = adapterInfoDictionary[AppKey];
            // Reached only when both lookups succeed; the plugin still gets the whole dictionary,
            // extra keys included.
            InitializeNetwork(MoPubAdapterType.Mintegral, adapterInfoDictionary, completeCallback, errorCallback);
        }
    }
    
    /// <summary>
    /// Requires only "appId" before forwarding; other keys pass through untouched.
    /// </summary>
    public class MoPubPangleInitializer : MoPubMediatorInitializer
    {
        private const string AppId = "appId";
        
        public override void Initialize(Dictionary<string, object> adapterInfoDictionary, [Optional] Action<int> completeCallback, [Optional] Action<int> errorCallback)
        {
            var appId = adapterInfoDictionary[AppId];
            InitializeNetwork(MoPubAdapterType.Pangle, adapterInfoDictionary, completeCallback, errorCallback);
        }
    }
    
    /// <summary>
    /// Unlike the app-id networks, this one is keyed by "gameId".
    /// </summary>
    public class MoPubUnityAdsInitializer : MoPubMediatorInitializer
    {
        private const string GameId = "gameId";

        public override void Initialize(Dictionary<string, object> adapterInfoDictionary, [Optional] Action<int> completeCallback, [Optional] Action<int> errorCallback)
        {
            // Throws KeyNotFoundException when "gameId" is absent from the adapter dictionary.
            var gameId = adapterInfoDictionary[GameId];
            // A dictionary such as gameId mapped to "123" passes the lookup and is forwarded
            // whole.
            InitializeNetwork(MoPubAdapterType.UnityAds, adapterInfoDictionary, completeCallback, errorCallback);
        }
    }
    
    /// <summary>
    /// Builds the same two lazy projections as Facebook before forwarding under the Vungle name.
    /// </summary>
    public class MoPubVungleInitializer : MoPubMediatorInitializer
    {
        public override void Initialize(Dictionary<string, object> adapterInfoDictionary, [Optional] Action<int> completeCallback, [Optional] Action<int> errorCallback)
        {
            // Lazy projection like the Chartboost and Facebook ones, with no effect unless
            // enumerated.
            var jsonPairs = adapterInfoDictionary.Select(pair => $"\"{pair.Key}\":\"{pair.Value}\"");
            var jsonPairsCopy = adapterInfoDictionary.Select(pair => $"\"{pair.Key}\":\"{pair.Value}\"");
            // Only this call reaches the plugin; the projections above leave the dictionary
            // unchanged.
            InitializeNetwork(MoPubAdapterType.Vungle, adapterInfoDictionary, completeCallback, errorCallback);
        }
    }
}
