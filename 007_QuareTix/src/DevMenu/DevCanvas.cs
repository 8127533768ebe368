using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DevMenu
{
    public partial class DevCanvas : MonoBehaviour
    {
        /// <summary>
        /// Shared by all canvases; the asset is named "_DevCanvas".
        /// </summary>
        public static readonly ResourceGameObject<DevCanvas> Prefab = new ResourceGameObject<DevCanvas>("_DevCanvas");

        [Header("Children elements")]
        [SerializeField] private DraggableButton buttonDevMenu;

        [SerializeField] private DevMenu devMenu;

        [SerializeField] private EventSystem eventSystemPrefab;

        public static event Action<bool> OnDevContentEnable;

        public DevMenu DevMenu
        {
            get { return devMenu; }
        }

        private void Awake()
        {
        }

        private void BaseDevContent_OnChangeMenuOpacity(float value)
        {
        }

        private void OnDestroy()
        {
        }

        private void LateUpdate()
        {
        }

        private void ShowDevMenuIfHidden()
        {
        }

        internal void ChangeDevMenuVisibility(bool isDevMenuVisible)
        {
        }

        private void ButtonDevMenu_OnClick()
        {
            // Toggles from activeSelf, the menu's own flag, not from whether it is visible in the
            // hierarchy.
            ChangeDevMenuVisibility(!devMenu.gameObject.activeSelf);
        }

        /// <summary>
        /// Closing from the menu always hides it, never toggles.
        /// </summary>
        private void DevMenu_OnClose() => ChangeDevMenuVisibility(false);

        private void BaseDevContent_OnChangeDebugButtonVisibility(bool isVisible)
        {
        }

        public partial class ResourceAsset<T> where T : UnityEngine.Object
        {
            private readonly string path;
            private T asset;
            public T Value { get; }
        }

        public partial class ResourceGameObject<T> : ResourceAsset<GameObject>
            where T : MonoBehaviour
        {

            private GameObject instance;

            public T Instance { get; }

            public void Instantiate()
            {
            }
        }
    }
}
