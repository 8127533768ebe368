using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuareTix.V2
{
    public class Popup : MonoBehaviour
    {
        [SerializeField] private Text text;
        [SerializeField] private TumblerView dontShowTumbler;

        private TumblerModel tumblerModel;
        private Action<bool> callback;

        /// <summary>
        /// The callback parameter is optional and defaults to null.
        /// </summary>
        public void Show(string message, Action<bool> callback = default)
        {
        }

        public void Hide()
        {
        }
    }
}
