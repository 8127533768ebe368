/*
 * Binds a ButtonModel to a Unity Button, setting its label, caption and interactable state and
 * wiring clicks by the model's ClickMode. With ConfirmationCondition set, a click opens a centered
 * confirmation modal, and the action runs only on OK. Otherwise a plain click fires in Invoke
 * mode, and an UpdateManager subscription fires every tick in InvokeRepeating mode. Pointer and
 * selection events from the EventTrigger change the mode at run time.
 */
using Modules.General.Abstraction;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuareTix.V2
{
    [RequireComponent(typeof(EventTrigger))]
    public class ButtonView : WidgetView
    {
        [SerializeField] public Text buttonText;
        [SerializeField] public Button button;

        public override void Init(WidgetModel model)
        {
            base.Init(model);

            // A model of any other type only logs a warning and leaves the button unbound.
            if (!(model is ButtonModel buttonModel))
            {
                UALogService.Instance.LogWarning(this, nameof(buttonModel), this);
                return;
            }

            label.text = buttonModel.Label;
            buttonText.text = buttonModel.Button;
            button.interactable = buttonModel.Interactable;

            // Replacing onClick drops listeners added earlier, including any set in the inspector.
            // Cancel does nothing, and only OK calls the model's onClick.
            if (buttonModel.ConfirmationCondition)
            {
                Button.ButtonClickedEvent confirmClick = new Button.ButtonClickedEvent();
                confirmClick.AddListener(() =>
                {
                    UACommonModalManager.ShowCenterModal(buttonModel.Label,
                        "Are you sure? This action might be unreversable, so be extremely careful.",
                        "Cancel", () => {}, "OK", () => buttonModel.onClick());
                });

                button.onClick = confirmClick;
            }
            else
            {
                // A fresh event replaces earlier listeners, so a repeated Init does not stack
                // click handlers.
                button.onClick = new Button.ButtonClickedEvent();
                button.onClick.AddListener(() =>
                {
                    // A Repeat or InvokeRepeating mode makes the click itself do nothing;
                    // repeating comes from the update subscription below.
                    if (buttonModel.ClickMode == ClickMode.Invoke)
                        buttonModel.onClick();
                });
                // While the button is held, onClick runs on every update tick.
                UpdateManager.CallModel += (entry =>
                {
                    if (buttonModel.ClickMode == ClickMode.InvokeRepeating) buttonModel.onClick();
                });
            }

            // Repeat buttons switch to InvokeRepeating on press and back to Repeat on release,
            // select or deselect; any other mode is forced to Invoke on press. This needs an
            // EventTrigger on the same object, whose entries from an earlier Init are dropped first.
            transform.GetComponent<EventTrigger>().triggers.Clear();
            if (buttonModel.ClickMode != ClickMode.Repeat)
            {
                EventTrigger.Entry entry = new EventTrigger.Entry();
                entry.eventID = EventTriggerType.PointerDown;
                entry.callback.AddListener((a) => buttonModel.ClickMode = ClickMode.Invoke);
                transform.GetComponent<EventTrigger>().triggers.Add(entry);
            }
            else
            {
                // Select and Deselect also reset the mode, so focus moving away ends the repeating
                // even without a PointerUp.
                EventTrigger.Entry entry = new EventTrigger.Entry();
                entry.eventID = EventTriggerType.PointerDown;
                entry.callback.AddListener((a) => buttonModel.ClickMode = ClickMode.InvokeRepeating);
                transform.GetComponent<EventTrigger>().triggers.Add(entry);

                entry = new EventTrigger.Entry();
                entry.eventID = EventTriggerType.PointerUp;
                entry.callback.AddListener((a) => buttonModel.ClickMode = ClickMode.Repeat);
                transform.GetComponent<EventTrigger>().triggers.Add(entry);

                entry = new EventTrigger.Entry();
                entry.eventID = EventTriggerType.Select;
                entry.callback.AddListener((a) => buttonModel.ClickMode = ClickMode.Repeat);
                transform.GetComponent<EventTrigger>().triggers.Add(entry);

                entry = new EventTrigger.Entry();
                entry.eventID = EventTriggerType.Deselect;
                entry.callback.AddListener((a) => buttonModel.ClickMode = ClickMode.Repeat);
                transform.GetComponent<EventTrigger>().triggers.Add(entry);
            }
        }
    }
}
