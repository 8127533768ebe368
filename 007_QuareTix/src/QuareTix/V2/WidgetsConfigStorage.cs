using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuareTix.V2
{
    /// <summary>
    /// Process-wide lookup from a model type to the prefab used to display it.
    /// </summary>
    public class WidgetsConfigStorage
    {
        private Dictionary<Type, WidgetView> prefabs = new Dictionary<Type, WidgetView>();
        private static WidgetsConfigStorage instance;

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

        public WidgetView GetPrefab<T>() where T : WidgetModel
        {
            if (prefabs.ContainsKey(typeof(T)))
            {
                return prefabs[typeof(T)];
            }

            // An unregistered type is only logged, and callers receive null.
            Debug.Log($"Debug: Config not found for type {typeof(T)}");

            return null;
        }

        private WidgetView LoadPrefab(string path)
        {
            return null;
        }
    }
}
