/*
 * Shows a modal message box with a "don't show again" toggle. Show sets the text, stores the
 * callback, resets the toggle to off, sets the static IsOpen flag and offers a single OK button.
 * The two-button Show reuses that setup and then replaces both buttons, and a null caption hides a
 * button. Any button click calls Hide first, which clears IsOpen and passes the toggle state to
 * the stored callback, and only then runs the button's own action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuareTix.V2
{
    public class Popup : MonoBehaviour
    {
        [SerializeField] private Text text;
        [SerializeField] private TumblerView dontShowTumbler;
        [SerializeField] private Button firstButton;
        [SerializeField] private Text firstButtonText;
        [SerializeField] private Button secondButton;
        [SerializeField] private Text secondButtonText;

        private TumblerModel tumblerModel;
        private Action<bool> callback;

        public static bool IsOpen { get; private set; }

        public bool DontShowAgain => tumblerModel != null && tumblerModel.Value;

        private void Awake()
        {
            // The popup stays hidden until Show is called.
            gameObject.SetActive(false);
        }

        /// <summary>
        /// The callback parameter is optional and defaults to null.
        /// </summary>
        public void Show(string message, Action<bool> callback = default)
        {
            text.text = message;
            this.callback = callback;
            // The toggle model is created and bound to its view on the first Show only, and later
            // calls reuse it.
            if (tumblerModel == null)
            {
                tumblerModel = new TumblerModel("Don't show again", false, null);
                dontShowTumbler.Init(tumblerModel);
            }

            tumblerModel.Value = false;
            IsOpen = true;
            gameObject.SetActive(true);
            SetButton(firstButton, firstButtonText, "OK", null);
            secondButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the message with one or two buttons; a button closes the popup, then runs its action.
        /// </summary>
        public void Show(string message, string button1, Action onButton1, string button2, Action onButton2)
        {
            Show(message);
            SetButton(firstButton, firstButtonText, button1, onButton1);
            SetButton(secondButton, secondButtonText, button2, onButton2);
        }

        public void Hide()
        {
            IsOpen = false;
            gameObject.SetActive(false);
            callback?.Invoke(DontShowAgain);
        }

        private void SetButton(Button button, Text buttonText, string caption, Action action)
        {
            button.gameObject.SetActive(caption != null);
            buttonText.text = caption;
            // A fresh event drops listeners left by earlier Show calls, so a reused button runs
            // only its newest action.
            button.onClick = new Button.ButtonClickedEvent();
            button.onClick.AddListener(() =>
            {
                Hide();
                action?.Invoke();
            });
        }
    }
}
