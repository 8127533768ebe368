/*
 * Base widget carrying its WidgetType; SetState here does nothing unless overridden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DevMenu
{
    public partial class Widget
    {
        public WidgetType Type;

        public virtual void SetState<T>(T value)
        {
        }
    }
}
