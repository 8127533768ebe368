using System;
using UnityEngine;

namespace DevMenu {
    /// <summary>
    /// Shows an inspector button on the field; the editor drawer runs the method the field is named
    /// after.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ButtonAttribute : PropertyAttribute {
    }
}
