/*
 * Base adapter asset that implements IColorAccess with empty defaults. Subclasses override what
 * they support, as MaterialSchemeAdapter does for the color members.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace ColorSchemeEditor
{
    public class SchemeAdapter : ScriptableObject, IColorAccess
    {
        public virtual bool IsGradientApplicable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Virtual auto-property without an initializer, so it reads 0 unless overridden.
        /// </summary>
        public virtual int ColorsCount { get; }

        public virtual void SetColor(Object target, Color[] colors)
        {
        }

        public virtual Color[] GetColor(Object target)
        {
            // ColorScheme stores this value as the original colors when a subclass does not
            // override it.
            return null;
        }

        public virtual string GetColorFieldNameByIndex(int index)
        {
            return "";
        }

        public virtual void SetGradient(Object target, Gradient gradient)
        {
        }

        public virtual Gradient GetGradient(Object target)
        {
            return null;
        }
    }
}
