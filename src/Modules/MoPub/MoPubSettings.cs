/*
 * Holds the MoPub configuration and turns ModuleInfos into a module array, an id array or one
 * combined flag value. CustomAdapters filters Adapters by IsCustom and supplies the list of custom
 * adapter names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Modules.General.Abstraction;
using UnityEngine;

namespace Modules.MoPub
{
    [Serializable]
    public class MoPubSettings
    {
        public List<LLMoPubSettings.ModuleInfo> ModuleInfos { get; set; }
        public MoPubBannerSettings BannerSettings { get; set; }
        public bool IsTestModeActive { get; set; }
        public List<MoPubAdapter> Adapters { get; set; }
        public bool IsNeedShowUserConsentDialog { get; set; }
        private List<MoPubAdapter> CustomAdapters => Adapters?.Where(adapter => adapter.IsCustom).ToList();

        public AdModule[] GetModules()
        {
            // Copies each entry's module in list order, so index i here matches index i in
            // GetModuleIds.
            var modules = new AdModule[ModuleInfos.Count];

            for (int i = 0; i < ModuleInfos.Count; i++)
            {
                modules[i] = ModuleInfos[i].module;
            }

            return modules;
        }

        public AdModule GetAllSelectedModules()
        {
            // ORs every module together starting from AdModule.None, so an empty list yields None.
            // For example, entries A and B give A | B.
            return ModuleInfos
                .Select(info => info.module)
                .Aggregate(AdModule.None, (current, module) => current | module);
        }

        public string[] GetModuleIds()
        {
            return ModuleInfos
                .Select(info => info.moduleId)
                .ToArray();
        }

        /// <summary>
        /// Returns null when Adapters is null, and an empty array when no adapter is custom.
        /// </summary>
        public string[] GetCustomAdaptersNames() =>
            CustomAdapters?.Select(adapter => adapter.AdapterName).ToArray();
    }
}
