/*
 * Holds a button's caption and the callback it exposes for clicks.
 */
using UnityEngine.Events;
using UnityEngine.UI;

namespace DevMenu
{
    public class ButtonWidget : Widget
    {
        public string Text;
        public UnityAction OnClick;
    }
}
