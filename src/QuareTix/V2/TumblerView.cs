/*
 * Binds an on/off toggle to a TumblerModel's boolean state. Init shows the current state, follows
 * later changes through onValueChanged, and makes the button flip the model's value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuareTix.V2
{
    public class TumblerView : WidgetView
    {
        [SerializeField] private GameObject onIndicator;
        [SerializeField] private GameObject offIndicator;

        [SerializeField] private Button button;

        public override void Init(WidgetModel model)
        {
            if (model is TumblerModel tumblerModel)
            {
                label.text = tumblerModel.Label;
                SetState(tumblerModel.state.Value);
                tumblerModel.state.onValueChanged += SetState;
                // The click writes only to the model and never calls SetState, so the indicators
                // change through the handler added just above.
                button.onClick.AddListener(() => { tumblerModel.state.SetValue(!tumblerModel.state.Value); });
            }
            else
            {
                Debug.LogError(
                    $"[Debug]: Tumbler view expected {typeof(TumblerModel)} model but given {model.GetType()}");
            }
        }


        public void SetState(bool state)
        {
            onIndicator.SetActive(state);
            offIndicator.SetActive(!state);
        }
    }
}
