/*
 * A clickable tab that raises OnTabClicked with itself, so listeners can read its Index. Setting
 * ActiveTab swaps between its active and inactive child objects, and SetIcon puts one sprite on
 * every listed image.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuareTix.V2.Tabs
{
    public class Tab : MonoBehaviour, IPointerClickHandler
    {
        public event Action<Tab> OnTabClicked;

        public int Index { get; set; }

        /// <summary>
        /// Write-only; exactly one of the two state objects ends up shown.
        /// </summary>
        public bool ActiveTab
        {
            set
            {
                activeState.SetActive(value);
                inactiveState.SetActive(!value);
            }
        }

        [SerializeField] private GameObject activeState;
        [SerializeField] private GameObject inactiveState;

        [SerializeField] private Image[] icons;

        private bool selected;

        public void SetIcon(Sprite sprite)
        {
            foreach (var icon in icons)
            {
                icon.sprite = sprite;
            }
        }

        public void OnClick()
        {
            OnTabClicked?.Invoke(this);
        }

        public void OnPointerClick(PointerEventData eventData) => OnClick();
    }
}
