using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace QuareTix.V2
{
    /// <summary>
    /// Process-wide lookup from a model type to the prefab used to display it.
    /// </summary>
    public class WidgetsConfigStorage
    {
        private const string ConfigName = "WidgetsConfigStorage";

        private Dictionary<Type, WidgetView> prefabs = new Dictionary<Type, WidgetView>();
        private static WidgetsConfigStorage instance;

        /// <summary>
        /// Registers the view prefabs listed in the config asset, a JSON map from a model type name
        /// to the Resources name of its view prefab.
        /// </summary>
        private WidgetsConfigStorage()
        {
            var config = Resources.Load<TextAsset>(ConfigName);
            if (config == null)
            {
                return;
            }

            foreach (var entry in JsonConvert.DeserializeObject<Dictionary<string, string>>(config.text))
            {
                prefabs[Type.GetType(entry.Key, true)] = LoadPrefab(entry.Value);
            }
        }

        /// <summary>
        /// Created lazily on first access.
        /// </summary>
        public static WidgetsConfigStorage Instance => instance ?? (instance = new WidgetsConfigStorage());

        /// <summary>
        /// Registering the same model type again replaces the earlier prefab.
        /// </summary>
        public void RegisterWidget<T>(WidgetView prefab) where T : WidgetModel
        {
            prefabs[typeof(T)] = prefab;
        }

        public WidgetView GetPrefab<T>() where T : WidgetModel => GetPrefab(typeof(T));

        /// <summary>
        /// A model type without its own registration gets the prefab of its nearest registered base
        /// type.
        /// </summary>
        public WidgetView GetPrefab(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                if (prefabs.ContainsKey(t))
                {
                    return prefabs[t];
                }
            }

            // An unregistered type is only logged, and callers receive null.
            Debug.Log($"Debug: Config not found for type {type}");

            return null;
        }

        private WidgetView LoadPrefab(string path)
        {
            return Resources.Load<WidgetView>(path);
        }
    }
}
