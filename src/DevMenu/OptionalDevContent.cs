/*
 * Dev-menu content base that, after the base constructor runs, adds four widgets in order: an
 * unlock button, a UI/UX toggle that starts on, a background switch at currentIndex and a
 * background colour field. Each widget is routed to an abstract handler that subclasses implement.
 */
using UnityEngine;

namespace DevMenu {
    public abstract class OptionalDevContent : BaseDevContent {
        public OptionalDevContent(string[] backgrounds, int currentIndex, Color currentColor)
            : base(backgrounds, currentIndex, currentColor) {
            AddButtonWidget("UnlockAll", "Unlock", OnUnlockAll);
            AddTumblerWidget("UIUX", true, OnChangeUIUX);
            AddSwitchWidget("Background", backgrounds, currentIndex, OnChangeBackground);
            AddColorWidget("BackgroundColor", currentColor, OnChangeBackgroundColor);
        }

        protected abstract void OnUnlockAll();
        protected abstract void OnChangeUIUX(bool isActive);
        protected abstract void OnChangeBackground(string backgroundName);
        protected abstract void OnChangeBackgroundColor(Color backgroundColor);

    }
}
