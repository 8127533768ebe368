/*
 * Contract for reading and writing a target's color array and gradient. ColorsCount and
 * GetColorFieldNameByIndex describe the slots of that array.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace ColorSchemeEditor
{
    public interface IColorAccess
    {
        bool IsGradientApplicable { get; }

        int ColorsCount { get; }

        void SetColor(Object target, Color[] colors);

        Color[] GetColor(Object target);

        string GetColorFieldNameByIndex(int index);

        void SetGradient(Object target, Gradient gradient);

        Gradient GetGradient(Object target);
    }
}
