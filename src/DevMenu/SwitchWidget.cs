/*
 * Holds choice strings, the selected index, and callbacks taking the chosen string, index, or
 * both.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DevMenu
{
    public class SwitchWidget : Widget
    {
        public string[] Items;
        public int CurrentIndex;
        public UnityAction<string> OnValueChange;
        public UnityAction<int> OnIndexChange;
        public UnityAction<int, string> OnChange;
    }
}
