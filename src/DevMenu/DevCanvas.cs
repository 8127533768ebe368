/*
 * Hosts the developer menu and its floating button, and lazily loads and clones assets from
 * Resources. Awake wires the button's clicks and the menu's close request into
 * ChangeDevMenuVisibility, which sets the menu active or inactive and then raises
 * OnDevContentEnable. It also subscribes to the static opacity and debug-button events of
 * BaseDevContent, forwarding opacity to the menu and visibility to the button image. It creates an
 * EventSystem when the scene lacks one and keeps the canvas across scene loads.
 */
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

        /// <summary>
        /// Static and raised after each visibility change with the new state; every BaseDevContent
        /// subscribes to it in its constructor.
        /// </summary>
        public static event Action<bool> OnDevContentEnable;

        public DevMenu DevMenu
        {
            get { return devMenu; }
        }

        private void Awake()
        {
            buttonDevMenu.OnClick += ButtonDevMenu_OnClick;
            devMenu.OnClose += DevMenu_OnClose;
            // These events are static and outlive this object, which is why OnDestroy removes both
            // handlers.
            BaseDevContent.OnChangeMenuOpacity += BaseDevContent_OnChangeMenuOpacity;
            BaseDevContent.OnChangeDebugButtonVisibility += BaseDevContent_OnChangeDebugButtonVisibility;
            // An EventSystem is cloned only when the scene has none, so UI input works without
            // adding a second one.
            if (FindObjectOfType<EventSystem>() == null)
            {
                Instantiate(eventSystemPrefab);
            }
            // The canvas survives scene loads; Unity applies this only to root objects, and
            // Prefab.Instantiate creates the clone at the root.
            DontDestroyOnLoad(gameObject);
        }

        private void BaseDevContent_OnChangeMenuOpacity(float value)
        {
            devMenu.Opacity = value;
        }

        private void OnDestroy()
        {
            BaseDevContent.OnChangeMenuOpacity -= BaseDevContent_OnChangeMenuOpacity;
            BaseDevContent.OnChangeDebugButtonVisibility -= BaseDevContent_OnChangeDebugButtonVisibility;
        }

        private void LateUpdate()
        {
        }

        private void ShowDevMenuIfHidden()
        {
            if (!devMenu.gameObject.activeSelf)
            {
                ChangeDevMenuVisibility(true);
            }
        }

        internal void ChangeDevMenuVisibility(bool isDevMenuVisible)
        {
            // The menu is activated or deactivated before the event fires, so listeners already
            // see the new state.
            devMenu.gameObject.SetActive(isDevMenuVisible);
            OnDevContentEnable?.Invoke(isDevMenuVisible);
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
            if (isVisible)
            {
                buttonDevMenu.ShowImage();
            }
            else
            {
                buttonDevMenu.HideImage();
            }
        }

        public partial class ResourceAsset<T> where T : UnityEngine.Object
        {
            /// <summary>
            /// A path relative to a Resources folder, the form Resources.Load expects.
            /// </summary>
            private readonly string path;
            private T asset;

            public ResourceAsset(string path)
            {
                this.path = path;
            }

            public T Value
            {
                get
                {
                    // Loads on first access and caches the result; if loading fails, asset stays
                    // null and the next access tries again.
                    if (asset == null)
                    {
                        asset = Resources.Load<T>(path);
                    }
                    return asset;
                }
            }
        }

        public partial class ResourceGameObject<T> : ResourceAsset<GameObject>
            where T : MonoBehaviour
        {

            /// <summary>
            /// Holds the latest clone; each Instantiate call overwrites it.
            /// </summary>
            private GameObject instance;

            public ResourceGameObject(string path) : base(path)
            {
            }

            public T Instance
            {
                // Null before Instantiate has run or after the clone is destroyed, because Unity's
                // == treats destroyed objects as null.
                get { return instance != null ? instance.GetComponent<T>() : null; }
            }

            public void Instantiate()
            {
                // Reading Value loads the prefab on first use; the clone has no parent.
                instance = UnityEngine.Object.Instantiate(Value);
            }
        }
    }
}
