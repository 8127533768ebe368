// Stand-in for the Unity engine's UnityEngine.UI controls: Selectable, Button, Toggle/ToggleGroup, Slider.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }

        /// <summary>
        /// Checks only the local flag, unlike Unity, which also turns interaction off under a
        /// parent CanvasGroup that disallows it.
        /// </summary>
        public virtual bool IsInteractable() => m_Interactable;

        protected string WithState(string description) => IsInteractable() ? description : description + " interactable=false";
    }

    public class Button : Selectable, IPointerClickHandler, IPlayerControl
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        /// <summary>
        /// Any pointer button clicks here, unlike Unity, which returns early unless the event's
        /// button is the left one; the same holds for Toggle below.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                m_OnClick.Invoke();
            }
        }

        public string Describe() => WithState("button");

        public void Set(string value) { }
    }

    public class Toggle : Selectable, IPointerClickHandler, IPlayerControl
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;
        private ToggleGroup m_Group;

        private ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        public bool isOn { get => m_IsOn; set => Set(value, true); }

        public ToggleGroup group { get => m_Group; set => SetToggleGroup(value, true); }

        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }

        public string Describe() => WithState("toggle=" + (isOn ? "on" : "off"));

        public void Set(string value) => isOn = value == "on" || (value != "off" && bool.Parse(value));

        private void OnEnable() => SetToggleGroup(m_Group, false);

        private void OnDisable() => m_Group?.UnregisterToggle(this);

        private void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            m_Group?.UnregisterToggle(this);
            if (setMemberValue)
            {
                m_Group = newGroup;
            }

            if (newGroup != null && IsActive())
            {
                newGroup.RegisterToggle(this);
                if (isOn)
                {
                    newGroup.NotifyToggleOn(this);
                }
            }
        }

        private void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value)
            {
                return;
            }

            m_IsOn = value;
            if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
            {
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this, sendCallback);
                }
            }

            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_IsOn);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] private bool m_AllowSwitchOff;
        private readonly List<Toggle> m_Toggles = new List<Toggle>();

        public bool allowSwitchOff { get => m_AllowSwitchOff; set => m_AllowSwitchOff = value; }

        public void RegisterToggle(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle))
            {
                m_Toggles.Add(toggle);
            }
        }

        public void UnregisterToggle(Toggle toggle) => m_Toggles.Remove(toggle);

        public bool AnyTogglesOn() => m_Toggles.Exists(t => t.isOn);

        /// <summary>
        /// A toggle that was never registered is accepted here, unlike Unity, which throws an
        /// ArgumentException for a toggle not in the group.
        /// </summary>
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (Toggle other in m_Toggles.ToArray())
            {
                if (other == toggle)
                {
                    continue;
                }

                if (sendCallback)
                {
                    other.isOn = false;
                }
                else
                {
                    other.SetIsOnWithoutNotify(false);
                }
            }
        }
    }

    public class Slider : Selectable, IPlayerControl
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private bool m_WholeNumbers;
        [SerializeField] private float m_Value;
        private SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        public float minValue { get => m_MinValue; set => SetLimit(ref m_MinValue, value); }

        public float maxValue { get => m_MaxValue; set => SetLimit(ref m_MaxValue, value); }

        public bool wholeNumbers
        {
            get => m_WholeNumbers;
            set
            {
                m_WholeNumbers = value;
                Set(m_Value, true);
            }
        }

        public virtual float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value, true); }

        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        public string Describe() =>
            WithState(string.Format(CultureInfo.InvariantCulture, "slider={0} [{1}..{2}]", value, minValue, maxValue));

        public void Set(string input) => value = float.Parse(input, CultureInfo.InvariantCulture);

        private void SetLimit(ref float limit, float input)
        {
            if (limit != input)
            {
                limit = input;
                Set(m_Value, true);
            }
        }

        private void Set(float input, bool sendCallback)
        {
            // With minValue above maxValue the range still runs between the two, so min 1, max 0
            // and input 0.5 give 0.5; Unity's Mathf.Clamp tests min first and gives 1.
            float newValue = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
            if (m_WholeNumbers)
            {
                newValue = Mathf.Round(newValue);
            }

            if (m_Value == newValue)
            {
                return;
            }

            m_Value = newValue;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(newValue);
            }
        }
    }
}
