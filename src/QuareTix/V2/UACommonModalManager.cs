using System;

namespace QuareTix.V2
{
    /// <summary>
    /// Shows notices in the menu's popup: each button closes the popup and then runs its action.
    /// </summary>
    public static class UACommonModalManager
    {
        /// <summary>
        /// The popup the notices use; after a button is pressed its DontShowAgain still tells the
        /// state of the "don't show again" tumbler.
        /// </summary>
        public static Popup ModalWindow => DevContent.Instance.popup;

        public static void ShowCenterModal(string title, string message, string button1, Action onButton1,
            string button2, Action onButton2) =>
            ModalWindow.Show(title + "\n" + message, button1, onButton1, button2, onButton2);

        public static void ShowLeftModal(string title, string message, string button1, Action onButton1,
            string button2 = null, Action onButton2 = null) =>
            ModalWindow.Show(title + "\n" + message, button1, onButton1, button2, onButton2);
    }
}
