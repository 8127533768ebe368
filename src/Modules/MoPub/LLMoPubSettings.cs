/*
 * Holds MoPub mediation settings as a Unity asset singleton and turns them into a MoPubSettings
 * object at run time. SetAbTestKeysData must run first: it builds the static module list from A/B
 * test values. It then uses reflection to snapshot every public field marked [Adapter] or
 * [CustomAdapter] into dictionaries keyed by field name, and hands the A/B test data to each
 * non-null adapter. Until then, the static module list and both adapter snapshots are null. The
 * adapter properties re-read the asset's current field values, matching snapshot entries to fields
 * by runtime type, and GetMoPubSettings merges standard and custom adapters into one list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Modules.General.Abstraction;
using UnityEngine.Serialization;
using System.Reflection;
using System.Linq;
using Modules.General.HelperClasses;

namespace Modules.MoPub
{
    /// <summary>
    /// Serializable settings for MoPub.
    /// </summary>
    [CreateAssetMenu(fileName = "LLMoPubSettings", menuName = "GarriNex/Modules/Mopub Settings")]
    public class LLMoPubSettings : ScriptableSingleton<LLMoPubSettings>
    {
        #region Inspector Settings
        /// <summary>
        /// Serialized list edited in the Inspector; the static ModuleInfos property does not read
        /// it, it returns the list built in SetAbTestKeysData.
        /// </summary>
        [Header("Modules")]
        public List<ModuleInfo> moduleInfos;

        /// <summary>
        /// HideInInspector keeps this field serialized and readable through BannerSettings while
        /// hiding it from the Inspector.
        /// </summary>
        [Header("Mopub Banner Settings")]
        [HideInInspector]
        public MoPubBannerSettings bannerSettings;

        [Header("MoPub Settings")]
        public bool isTestModeActive;
        
        /// <summary>
        /// Each field marked [Adapter] is found by reflection and keyed by its field name, so
        /// renaming a field changes its dictionary key; an unassigned field stays in the snapshot
        /// but SelectedAdapters drops it.
        /// </summary>
        [Adapter]
        public AdColonyMoPubAdapter adColonyMoPubAdapter;
        [Adapter]
        public AdMobMoPubAdapter adMobMoPubAdapter;
        [Adapter]
        public ApplovinMoPubAdapter applovinMoPubAdapter;
        [Adapter]
        public ChartboostMoPubAdapter chartboostMoPubAdapter;
        [Adapter]
        public FacebookMoPubAdapter facebookMoPubAdapter;
        [Adapter]
        public IronSourceMoPubAdapter ironSourceMoPubAdapter;
        [Adapter]
        public UnityAdsMoPubAdapter unityAdsMoPubAdapter;
        [Adapter]
        public VungleMoPubAdapter vungleMoPubAdapter;
        
        /// <summary>
        /// FormerlySerializedAs makes Unity load a value stored under the earlier field name, so
        /// existing assets keep their assignment after the rename.
        /// </summary>
        [Adapter]
        [FormerlySerializedAs("pitchkitMoPubAdapter")]
        public PangleMoPubAdapter pangleMoPubAdapter;
        [Adapter]
        public MintegralMoPubAdapter mintegralMoPubAdapter;
        [Adapter]
        public FyberMoPubAdapter fyberMoPubAdapter;
        
        /// <summary>
        /// Still marked [Adapter], so it is reflected like the others; when assigned, it also makes
        /// SetAbTestKeysData add the Tencent module.
        /// </summary>
        [Header("Disabled")]
        [Adapter]
        public TencentMoPubAdapter tencentMoPubAdapter;
        #endregion
        
        /// <summary>
        /// Snapshot of the [Adapter] fields taken in SetAbTestKeysData; while it is null, Adapters
        /// returns null.
        /// </summary>
        private static Dictionary<string, MoPubAdapter> adapters;
        private static Dictionary<string, MoPubAdapter> customAdapters;
        /// <summary>
        /// Rebuilt from scratch on each SetAbTestKeysData call.
        /// </summary>
        private static List<ModuleInfo> remoteModuleInfos;

        #region Properties

        public static bool IsTestModeActive => Instance.isTestModeActive;
        
        /// <summary>
        /// Constant false, so GetMoPubSettings always reports that no consent dialog is needed.
        /// </summary>
        public static bool IsNeedShowUserConsentDialog => false;

        public static List<ModuleInfo> ModuleInfos => remoteModuleInfos;

        /// <summary>
        /// Relies on SetAbTestKeysData having filled ModuleInfos first.
        /// </summary>
        public static AdModule[] Modules => ModuleInfos.Select(info => info.module).ToArray();
        
        /// <summary>
        /// ORs the flags together starting from None: TopOn and Fyber give TopOn | Fyber, and an
        /// empty list gives None.
        /// </summary>
        public static AdModule AllSelectedModules =>
            Modules.Aggregate(AdModule.None, (current, module) => current | module);

        public static string[] ModuleIds => ModuleInfos.Select(info => info.moduleId).ToArray();
        
        public static MoPubBannerSettings BannerSettings => Instance.bannerSettings;

        /// <summary>
        /// Drops entries whose current field value is null and builds a new dictionary on every
        /// read.
        /// </summary>
        public static Dictionary<string, MoPubAdapter> SelectedAdapters => Adapters.Where(pair => pair.Value != null).ToDictionary(pair => pair.Key, pair => pair.Value);

        /// <summary>
        /// Keys are the [CustomAdapter] field names plus any standard field names that
        /// CustomAdapters matched by type.
        /// </summary>
        public static string[] CustomAdaptersName => CustomAdapters.Keys.ToArray();
        
        /// <summary>
        /// Filters the raw custom snapshot rather than the CustomAdapters view, so its keys are
        /// only [CustomAdapter] field names.
        /// </summary>
        private static Dictionary<string, MoPubAdapter> SelectedCustomAdapters => customAdapters.Where(pair => pair.Value != null).ToDictionary(pair => pair.Key, pair => pair.Value);
        
        private static Dictionary<string, MoPubAdapter> Adapters
        {
            get
            {
                if (adapters == null) return null;

                var result = new Dictionary<string, MoPubAdapter>();
                
                // Reflection runs on every read, so the result follows field assignments made
                // after SetAbTestKeysData.
                var selectedFieldsInfo = Instance
                    .GetType()
                    .GetFields()
                    .Where(field => Attribute.IsDefined(field, typeof(AdapterAttribute)))
                    .ToArray();

                foreach (var pair in adapters)
                {
                    // Finds the [Adapter] field whose current value has the same runtime type as
                    // the snapshot value. For example, if fyberMoPubAdapter was set at init but is
                    // now cleared, nothing matches, and the entry becomes fyberMoPubAdapter with a
                    // null value.
                    var fieldInfo = selectedFieldsInfo.FirstOrDefault(field =>
                    {
                        var adapter = field.GetValue(Instance) as MoPubAdapter;

                        if (adapter == null || pair.Value == null) return false;

                        return adapter.GetType() == pair.Value.GetType();
                    });
                    
                    var key = fieldInfo == null ? pair.Key : fieldInfo.Name;
                    var value = (MoPubAdapter) fieldInfo?.GetValue(Instance);

                    result.Add(key, value);
                }

                return result;
            }
        }

        private static Dictionary<string, MoPubAdapter> CustomAdapters
        {
            get
            {
                if (customAdapters == null) return null;

                // Starts from a copy of the custom snapshot, so its [CustomAdapter] keys remain
                // even when a match is found below.
                var result = new Dictionary<string, MoPubAdapter>(customAdapters);

                var fieldsInfo = Instance
                    .GetType()
                    .GetFields()
                    .Where(field => Attribute.IsDefined(field, typeof(AdapterAttribute)))
                    .ToArray();

                foreach (var pair in customAdapters)
                {
                    var fieldInfo = fieldsInfo.FirstOrDefault(field =>
                    {
                        var adapter = field.GetValue(Instance) as MoPubAdapter;

                        if (adapter == null || pair.Value == null) return false;

                        return adapter.GetType() == pair.Value.GetType();
                    });

                    if (fieldInfo == null) continue;

                    // A custom adapter whose type equals a standard field's value also appears
                    // under that standard field's name, carrying that field's current value.
                    result[fieldInfo.Name] = (MoPubAdapter) fieldInfo.GetValue(Instance);
                }

                return result;
            }
        }

        #endregion

        #region Public

        [Serializable]
        public class ModuleInfo
        {
            public AdModule module;

            public string moduleId;
        }

        /// <summary>
        /// Init method.
        /// </summary>
        public static void SetAbTestKeysData(MoPubAbTestKeysData moPubAbTestKeysData)
        {
            #region Modules

            {
                // TopOn is added first and unconditionally, with its id taken from the A/B test
                // settings.
                remoteModuleInfos = new List<ModuleInfo>();
                
                remoteModuleInfos.Add(new ModuleInfo()
                {
                    module = AdModule.TopOn,
                    moduleId = ABTestSettings.TopOnAppId.Value
                });
                
                // Tencent and Fyber are added only when their adapter field is assigned on the
                // asset.
                if(Instance.tencentMoPubAdapter != null)
                    remoteModuleInfos.Add(new ModuleInfo()
                    {
                        module = AdModule.Tencent,
                        moduleId = ABTestSettings.TencentAppId.Value
                    });

                if (Instance.fyberMoPubAdapter != null)
                    remoteModuleInfos.Add(new ModuleInfo()
                    {
                        module = AdModule.Fyber,
                        moduleId = ABTestSettings.FyberAppId.Value
                    });
            }
            
            #endregion

            #region Adapters
            
            // GetFields() with no arguments returns only public fields, so adapter fields must be
            // public to be found.
            var fields = Instance
                .GetType()
                .GetFields()
                .Where(field => Attribute.IsDefined(field, typeof(AdapterAttribute)))
                .ToArray();
            
            // Each value is null when its field is unassigned or holds an object that is not a
            // MoPubAdapter, because the as cast yields null.
            adapters = fields.ToDictionary(
                fieldInfo => fieldInfo.Name, 
                fieldInfo => fieldInfo.GetValue(Instance) as MoPubAdapter
            );

            var customFields = Instance
                .GetType()
                .GetFields()
                .Where(field => Attribute.IsDefined(field, typeof(CustomAdapterAttribute)))
                .ToArray();

            customAdapters = customFields.ToDictionary(
                fieldInfo => fieldInfo.Name, 
                fieldInfo => fieldInfo.GetValue(Instance) as MoPubAdapter
            );

            // Null adapters are skipped, and every remaining adapter from both snapshots receives
            // the same data object.
            foreach (var adapter in adapters.Values.Concat(customAdapters.Values).Where(adapter => adapter != null))
            {
                adapter.AbTestKeysData = moPubAbTestKeysData;
            }

            #endregion
        }

        /// <summary>
        /// Settings for Advertising.
        /// </summary>
        public static MoPubSettings GetMoPubSettings()
        {
            // Builds fresh dictionaries, so the merge below leaves the stored snapshots untouched.
            var selectedAdapters = new Dictionary<string, MoPubAdapter>(SelectedAdapters);
            var selectedCustomAdapters = new Dictionary<string, MoPubAdapter>(SelectedCustomAdapters);
            // Custom adapters are merged after the standard ones. A custom key equal to a standard
            // key replaces the standard adapter, as AddRange overwrites.
            selectedAdapters.AddRange(selectedCustomAdapters);

            // Only the values are passed on, so the order of the list follows the dictionary's
            // enumeration order.
            return new MoPubSettings
            {
                ModuleInfos = ModuleInfos,
                BannerSettings = BannerSettings,
                IsTestModeActive = IsTestModeActive,
                Adapters = selectedAdapters.Select(entry => entry.Value).ToList(),
                IsNeedShowUserConsentDialog = IsNeedShowUserConsentDialog
            };
        }
        #endregion
    }
}
