/*
 * Holds the dev menu's outline colour and distance as a settings asset; UpdateOutlineColor raises
 * a static event, so listeners subscribe without holding an instance.
 */
using System;
using UnityEngine;

namespace DevMenu {
    [CreateAssetMenu(fileName = "DevMenuOutlineSettings", menuName = "Garvavio/Settings/Dev Menu Settings")]
    public class DevMenuSettings : Modules.General.HelperClasses.ScriptableSingleton<DevMenuSettings>
    {
        [Header("Outline")]
        public Color outlineColor;
        public Vector2 outlineDistance;

        public static event System.Action OnOutlineColorChanged;
        
        public void UpdateOutlineColor() => OnOutlineColorChanged?.Invoke();
    }
}
