using System.Collections.Generic;

namespace Modules.General.HelperClasses
{
    public static class DictionaryExtensions
    {
        /// <summary>Adds each pair; a key already present takes the new value.</summary>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> target, IEnumerable<KeyValuePair<TKey, TValue>> source)
        {
            foreach (KeyValuePair<TKey, TValue> pair in source)
            {
                target[pair.Key] = pair.Value;
            }
        }
    }
}
