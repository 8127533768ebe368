using UnityEngine;

namespace ColorSchemeEditor
{
    public static class TextHelper
    {
        /// <summary>
        /// An index past the end gives the last value, so one color fills every slot; an empty
        /// array gives the default value.
        /// </summary>
        public static T GetSafeValueByIndex<T>(T[] values, int index)
        {
            if (values.Length == 0)
            {
                return default;
            }
            return values[Mathf.Clamp(index, 0, values.Length - 1)];
        }
    }
}
