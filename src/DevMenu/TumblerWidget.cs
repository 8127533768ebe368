/*
 * Holds an on/off state and a callback taking the new bool.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DevMenu
{
    public class TumblerWidget : Widget
    {
        public bool IsOn;
        public UnityAction<bool> OnChange;
    }
}
