/*
 * Edits a Vector3Model through three text fields and one drag handler per axis. Init stores the
 * model, shows its current value and hooks every field's onEndEdit to a parse of all three fields,
 * and a widget value change on the model rewrites the fields. Each drag reads the model's value,
 * adds a scaled pointer delta to one axis, and writes the result to the model and then to the
 * fields. TransformView holds one of these for each of position, rotation and scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuareTix.V2
{
    public class Vector3View : WidgetView
    {
        [SerializeField] public float dragMultiplier;
        [SerializeField] public float dragStep;

        [SerializeField] public InputField xInputField;
        [SerializeField] public InputField yInputField;
        [SerializeField] public InputField zInputField;

        private Vector3Model widget;

        public override void Init(WidgetModel model)
        {
            if (model is Vector3Model vector3Model)
            {
                widget = vector3Model;
                label.text = vector3Model.Label;
                // The fields start from the model's Value, which is DefaultValue until one is set.
                SetFieldsValues(vector3Model.Value);
                vector3Model.onWidgetValueChanged += () =>
                {
                    SetFieldsValues(vector3Model.Value);
                    vector3Model.SetValue(vector3Model.Value);
                };

                // Ending an edit in any field re-reads all three, so the model always gets a whole
                // vector built from the current field texts.
                xInputField.onEndEdit.AddListener(val => OnFieldsValuesChanged());
                yInputField.onEndEdit.AddListener(val => OnFieldsValuesChanged());
                zInputField.onEndEdit.AddListener(val => OnFieldsValuesChanged());
            }
            else
            {
                Debug.LogError(
                    $"[Debug]: Vector3View expected {typeof(Vector3Model)} model but given {model.GetType()}");
            }
        }

        public void SetFieldsValues(Vector3 vector3)
        {
            xInputField.text = vector3.x.ToString();
            yInputField.text = vector3.y.ToString();
            zInputField.text = vector3.z.ToString();
        }

        private void OnFieldsValuesChanged()
        {
            // All three must parse, or else every field reverts to the model's value. For example,
            // x "2", y "abc" and z "0" leave the model unchanged, and all three fields show its
            // stored value again.
            if (float.TryParse(xInputField.text, out var xVal)
                && float.TryParse(yInputField.text, out var yVal)
                && float.TryParse(zInputField.text, out var zVal))
            {
                widget.SetValue(new Vector3(xVal, yVal, zVal));
            }
            else
            {
                SetFieldsValues(widget.Value);
            }
        }

        /// <summary>
        /// Resets only what the fields display, and the model keeps its value until a later edit or
        /// drag writes to it.
        /// </summary>
        public void DropToDefault()
        {
            SetFieldsValues(widget.DefaultValue);
        }

        /// <summary>
        /// The change is this event's pointer delta, scaled by dragStep and dragMultiplier, and the
        /// fields then show the new value. For example, with step 1, multiplier 0.5 and deltas 4
        /// then 4, x rises by 2 and then by 2 again.
        /// </summary>
        public void OnXDrag(BaseEventData eventData)
        {
            // Reads the model's value on each event, so successive drag events add up on whatever
            // the model currently holds.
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

        /// <summary>
        /// Every axis follows the pointer's horizontal delta.
        /// </summary>
        public void OnZDrag(BaseEventData eventData)
        {
            var currentVector = widget.Value;
            currentVector.z += dragStep * ((PointerEventData) eventData).delta.x * dragMultiplier;
            widget.SetValue(currentVector);
            SetFieldsValues(currentVector);
        }
    }
}
