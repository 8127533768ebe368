/*
 * Edits a Vector2Model through two text fields and horizontal drags. Field edits are parsed and
 * written to the model when editing ends, drags add a scaled pointer delta to the model's value,
 * and the fields are rewritten when the model signals a widget value change. Init must run before
 * any other method, because it stores the model that every handler reads.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuareTix.V2
{
    public class Vector2View : WidgetView
    {
        [SerializeField] public float dragMultiplier;
        [SerializeField] public float dragStep;

        [SerializeField] public InputField xInputField;
        [SerializeField] public InputField yInputField;

        private Vector2Model widget;

        public override void Init(WidgetModel model)
        {
            if (model is Vector2Model vector2Model)
            {
                widget = vector2Model;
                label.text = vector2Model.Label;
                // The fields start from the model's Value, which is DefaultValue until one is set.
                SetFieldsValues(vector2Model.Value);
                vector2Model.onWidgetValueChanged += () =>
                {
                    SetFieldsValues(vector2Model.Value);
                    vector2Model.SetValue(vector2Model.Value);
                };

                // onEndEdit fires when editing of a field finishes, such as on submit or losing
                // focus, so text is not parsed while it is still being typed.
                xInputField.onEndEdit.AddListener(val => OnFieldsValuesChanged());
                yInputField.onEndEdit.AddListener(val => OnFieldsValuesChanged());
            }
            else
            {
                Debug.LogError(
                    $"[Debug]: Vector2View expected {typeof(Vector2Model)} model but given {model.GetType()}");
            }
        }

        public void SetFieldsValues(Vector2 vector2)
        {
            xInputField.text = vector2.x.ToString();
            yInputField.text = vector2.y.ToString();
        }

        private void OnFieldsValuesChanged()
        {
            // Both fields must parse as floats, which uses the current culture just as ToString
            // does in SetFieldsValues. If either fails, both fields are reset to the model's
            // value, so text like "1x" never reaches the model.
            if (float.TryParse(xInputField.text, out var xVal) && float.TryParse(yInputField.text, out var yVal))
            {
                widget.SetValue(new Vector2(xVal, yVal));
            }
            else
            {
                SetFieldsValues(widget.Value);
            }
        }

        /// <summary>
        /// Only the fields show DefaultValue, and the model's value is left as it is.
        /// </summary>
        public void DropToDefault()
        {
            SetFieldsValues(widget.DefaultValue);
        }

        /// <summary>
        /// The change is this event's pointer delta, scaled by dragStep and dragMultiplier, and the
        /// fields then show the new value. For example, with step 0.1, multiplier 2 and deltas 3
        /// then 5, x grows by 0.6 and then by 1.
        /// </summary>
        public void OnXDrag(BaseEventData eventData)
        {
            var currentVector = widget.Value;
            currentVector.x += dragStep * ((PointerEventData) eventData).delta.x * dragMultiplier;
            widget.SetValue(currentVector);
            SetFieldsValues(currentVector);
        }

        public void OnYDrag(BaseEventData eventData)
        {
            var currentVector = widget.Value;
            currentVector.y += dragStep * ((PointerEventData) eventData).delta.x * dragMultiplier;
            widget.SetValue(currentVector);
            SetFieldsValues(currentVector);
        }
    }
}
