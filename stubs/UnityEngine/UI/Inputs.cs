// Stand-in for the Unity engine's UnityEngine.UI Dropdown and InputField.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable, IPlayerControl
    {
        [Serializable]
        public class OptionData
        {
            public OptionData(string text) => this.text = text;

            public string text { get; set; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] private Text m_CaptionText;
        [SerializeField] private Image m_CaptionImage;
        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private int m_Value;
        private DropdownEvent m_OnValueChanged = new DropdownEvent();

        public Text captionText { get => m_CaptionText; set => m_CaptionText = value; }

        public Image captionImage { get => m_CaptionImage; set => m_CaptionImage = value; }

        public List<OptionData> options { get => m_Options; set => m_Options = value; }

        public DropdownEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        public int value { get => m_Value; set => Set(value, true); }

        public void SetValueWithoutNotify(int input) => Set(input, false);

        public void AddOptions(List<string> texts) => AddOptions(texts.Select(t => new OptionData(t)).ToList());

        public void AddOptions(List<OptionData> newOptions)
        {
            m_Options.AddRange(newOptions);
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        /// <summary>
        /// Only the caption text is updated; Unity's Dropdown also sets the caption image's sprite
        /// from the chosen option, which this OptionData has no field for.
        /// </summary>
        public void RefreshShownValue()
        {
            if (m_CaptionText != null)
            {
                m_CaptionText.text = m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value].text ?? string.Empty : string.Empty;
            }
        }

        public string Describe() => WithState($"dropdown={m_Value} [{string.Join("|", m_Options.Select(o => o.text))}]");

        public void Set(string input) => value = int.Parse(input);

        private void Set(int input, bool sendCallback)
        {
            if (input == m_Value || m_Options.Count == 0)
            {
                return;
            }

            m_Value = Mathf.Clamp(input, 0, m_Options.Count - 1);
            RefreshShownValue();
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Value);
            }
        }
    }

    public class InputField : Selectable, IPlayerControl
    {
        /// <summary>
        /// Only three of Unity's content types exist, and their numbers differ from Unity's:
        /// IntegerNumber is 1 here but 2 in Unity.
        /// </summary>
        public enum ContentType
        {
            Standard,
            IntegerNumber,
            DecimalNumber
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string m_Text = string.Empty;
        [SerializeField] private ContentType m_ContentType;
        [SerializeField] private int m_CharacterLimit;
        private SubmitEvent m_OnEndEdit = new SubmitEvent();
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }

        public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        public ContentType contentType { get => m_ContentType; set => m_ContentType = value; }

        public int characterLimit { get => m_CharacterLimit; set => m_CharacterLimit = Math.Max(0, value); }

        public string text { get => m_Text; set => SetText(value, true); }

        public void SetTextWithoutNotify(string input) => SetText(input, false);

        public string Describe() => WithState($"input=\"{m_Text}\"");

        public void Set(string input)
        {
            text = input;
            m_OnEndEdit.Invoke(m_Text);
        }

        private void SetText(string input, bool sendCallback)
        {
            if (m_Text == input)
            {
                return;
            }

            string result = string.Empty;
            foreach (char ch in input ?? string.Empty)
            {
                if (m_CharacterLimit > 0 && result.Length >= m_CharacterLimit)
                {
                    break;
                }

                if (IsValid(result, ch))
                {
                    result += ch;
                }
            }

            m_Text = result;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        private bool IsValid(string before, char ch)
        {
            bool number = m_ContentType == ContentType.IntegerNumber || m_ContentType == ContentType.DecimalNumber;
            if (!number || char.IsDigit(ch))
            {
                return true;
            }

            if (ch == '-')
            {
                return before.Length == 0;
            }

            return m_ContentType == ContentType.DecimalNumber && (ch == '.' || ch == ',') && before.IndexOfAny(new[] { '.', ',' }) < 0;
        }
    }
}
