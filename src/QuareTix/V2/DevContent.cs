/*
 * Runs a runtime dev menu: widget models get views parented into tab containers, are tracked in
 * two parallel lists and receive ids. Saved widget state is held as one JSON object keyed by
 * widget id. That object is loaded in Awake and written to disk on save. A widget whose id has an
 * entry is populated from it right after being added and again on LoadData. Removal goes through
 * each widget's OnRemoved callback, which unregisters it and destroys its view.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using QuareTix.V2.Tabs;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace QuareTix.V2
{
    public class DevContent : MonoBehaviour
    {
        /// <summary>
        /// Single file under Application.persistentDataPath holding the saved state of every
        /// widget.
        /// </summary>
        const string UaDataFilename = "ua_data.json";
        const string UaDataVersionKey = "appVersion";

        /// <summary>
        /// Raised by SetActive with the new state.
        /// </summary>
        public static event Action<bool> OnActiveStateChanged;
        /// <summary>
        /// Raised by the opacity slider preset with each new alpha.
        /// </summary>
        public static event Action<float> OnMenuOpacityChanged;

        /// <summary>
        /// The latest DevContent to wake up.
        /// </summary>
        public static DevContent Instance => instance;
        public static bool IsSerializationEnabled
        {
            get => isSerializationEnabled;
            // Setting true immediately writes every widget with an id to disk; setting false only
            // stores the flag.
            set
            {
                isSerializationEnabled = value;
                if (value) Instance.SaveUaData();
            }
        }

        private static DevContent instance;
        private static bool isSerializationEnabled;
        /// <summary>
        /// Built lazily by Serializer and shared by all instances.
        /// </summary>
        private static JsonSerializer serializer;

        [SerializeField] public Image menuObject;
        [SerializeField] public Image tabsBackground;
        [SerializeField] public TabsWidget tabs;
        [SerializeField] public Popup popup;
        [SerializeField] EventSystem eventSystemPrefab;

        /// <summary>
        /// views and widgets grow together in AddWidget and shrink together in each widget's
        /// OnRemoved handler.
        /// </summary>
        List<WidgetView> views;
        List<WidgetModel> widgets;
        /// <summary>
        /// Used by AddWidget whenever tabIndex is negative.
        /// </summary>
        int defaultTabIndex;
        int nextIndexForId;
        /// <summary>
        /// Widget id to saved JSON; LoadUaData replaces it as a whole.
        /// </summary>
        JObject serializedData;

        /// <summary>
        /// Sets up the lists, loads the saved data and adds the default tab.
        /// </summary>
        void Awake()
        {
            instance = this;
            views = new List<WidgetView>();
            widgets = new List<WidgetModel>();
            // Must run before any widget is added, because AddWidget populates from serializedData
            // straight away.
            LoadUaData();
            tabs.AddTab(nameof(TabIcon.Wrench));
        }

        /// <summary>
        /// Ticks UpdateManager once per frame while this component is enabled.
        /// </summary>
        void Update() => UpdateManager.Update();

        /// <summary>
        /// Null members are skipped when saving, and JSON nulls are ignored during Populate, so the
        /// widget keeps its current value for them.
        /// </summary>
        private static JsonSerializer Serializer =>
            serializer ??= new JsonSerializer
            {
                NullValueHandling = NullValueHandling.Ignore,
                // Vector3.normalized returns a Vector3 again; the loop is cut instead of throwing.
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Context = new StreamingContext(StreamingContextStates.File)
            };

        /// <summary>
        /// Add a new widget to the menu
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="widget">The widget to be added</param>
        /// <param name="tabIndex">Optional tab index, to override default.</param>
        /// <returns>The widget passed in</returns>
        public T AddWidget<T>(T widget, int tabIndex = -1) where T : WidgetModel
        {
            // With tabIndex -1 and defaultTabIndex 2, the widget goes into
            // tabs.Widgets[2].Container.
            return AddWidget(widget, tabs.Widgets[tabIndex < 0 ? defaultTabIndex : tabIndex].Container);
        }

        public T AddWidget<T>(T widget, Transform container) where T : WidgetModel
        {
            var view = WidgetView.Generic(widget);
            // worldPositionStays false keeps the view's local layout inside the container.
            view.transform.SetParent(container, false);

            // Calling widget.Remove(), as RemoveWidgets does, undoes the registration below and
            // destroys the view immediately rather than at the end of the frame.
            widget.OnRemoved += () =>
            {
                views.Remove(view);
                widgets.Remove(widget);
                DestroyImmediate(view.gameObject);
            };

            views.Add(view);
            widgets.Add(widget);
            // Only a widget without an id gets a generated one. Generated ids depend on the order
            // widgets are added, so only a caller-set id reliably matches saved data across runs.
            widget.id ??= GenerateWidgetId();
            // The name is the view type name plus the id, for example the view type name followed
            // by "_3".
            view.gameObject.name = view.GetType().Name + widget.id;

            // Must come after the id is assigned, because saved data is looked up by id.
            PopulateWidget(widget);

            return widget;
        }

        public void SetDefaultTabIndex(int tabIndex) => defaultTabIndex = tabIndex;
        public void SetActive(bool state)
        {
            menuObject.enabled = state;
            OnActiveStateChanged?.Invoke(state);
        }

        /// <summary>
        /// A simple preset to quickly add a slider to control the transparency of the menu
        /// </summary>
        /// <param name="tabIndex"></param>
        public void AddTransparencySlider(int tabIndex = -1) =>
            AddWidget(new SliderModel
            {
                label = "Menu Opacity",
                value = UaBinding<float>.Create(MenuViewUtils.MenuTransparency, alpha => OnMenuOpacityChanged?.Invoke(alpha)),
                range = UaBinding<Vector2>.CreateConst(new Vector2(0.2f, 1)),
                snapping = UaBinding<float>.CreateConst(0.1f),
            }, tabIndex);

        /// <summary>
        /// Adds a simple widget with build information
        /// </summary>
        /// <param name="tabIndex"></param>
        public void AddBuildInfoWidget(int tabIndex = -1) =>
            AddWidget(new BuildInfoModel(), tabIndex);

        /// <summary>
        /// Add a set of buttons to quickly save and load the layout
        /// </summary>
        /// <param name="tabIndex"></param>
        public void AddSaveLoadButtons(int tabIndex = -1) =>
            AddWidget(new VerticalStackModel
            {
                widgets = new()
                    {
                        new ButtonModel
                        {
                            Label = "Layout",
                            Button = "Load",
                            onClick = LoadData
                        },
                        new ButtonModel
                        {
                            Button = "Save",
                            onClick = SaveData
                        }
                    }
            }, tabIndex);

        /// <summary>
        /// Writes to disk whether or not IsSerializationEnabled is set.
        /// </summary>
        public void SaveData() => SaveUaData();

        public void LoadData()
        {
            // Rereads the file and reapplies it to every registered widget; widgets with no entry
            // keep their current state.
            LoadUaData();

            foreach (var widget in widgets)
            {
                PopulateWidget(widget);
            }
        }

        public void RemoveWidgets(params string[] widgetIds)
        {
            for (int i = 0; i < widgetIds.Length; i++)
            {
                // Each id removes at most the first matching widget, and unknown ids are skipped.
                // Find returns before Remove changes the list.
                widgets.Find(w => w.id == widgetIds[i])?.Remove();
            }
        }

        /// <summary>
        /// Uses a prefix increment, so the first call returns "_1".
        /// </summary>
        string GenerateWidgetId() => "_" + ++nextIndexForId;

        void LoadUaData()
        {
            var dataPath = GetUaDataPath();
            // A missing file yields an empty object; malformed JSON makes JObject.Parse throw.
            serializedData = File.Exists(dataPath)
                ? JObject.Parse(File.ReadAllText(dataPath))
                : new JObject();
        }

        void SaveUaData()
        {
            // Entries for ids not currently registered stay in serializedData and are written
            // back, so data for widgets added later survives a save.
            foreach (var widget in widgets)
            {
                if (widget.id != null)
                {
                    // Replaces the widget's whole entry with a fresh snapshot.
                    serializedData[widget.id] = JToken.FromObject(widget, Serializer);
                }
            }

            var dataPath = GetUaDataPath();
            File.WriteAllText(dataPath, serializedData.ToString());
        }

        /// <summary>
        /// Populate writes only the members present in the JSON onto the existing object;
        /// OnDataPopulated then lets the model react to the loaded values.
        /// </summary>
        private void PopulateWidget<T>(T widget) where T : WidgetModel
        {
            if (serializedData != null && widget.id != null &&
                serializedData.TryGetValue(widget.id, out var data))
            {
                Serializer.Populate(data.CreateReader(), widget);
                widget.OnDataPopulated();
            }
        }

        private static string GetUaDataPath() => 
            Path.Combine(Application.persistentDataPath, UaDataFilename);

        // Called when window gets focus, doesn't cover all situations...
        void OnApplicationFocus(bool hasFocus) =>
            MenuViewUtils.MenuTransparency = MenuViewUtils.MenuTransparency;

        /// <summary>
        /// The event system object stays active only while a popup is open, rechecked every frame.
        /// </summary>
        public void LateUpdate() => eventSystemPrefab.gameObject.SetActive(Popup.IsOpen);
    }

    /// <summary>
    /// Holds either a direct widget or a group that may wrap one.
    /// </summary>
    public class NullableWidget<T> where T : WidgetModel
    {
        public WidgetGroupModel group;
        public T widget;

        public bool TryGetWidget(out T outWidget)
        {
            if (widget != null)
            {
                outWidget = widget;
                return true;
            }
            else if (group != null && group.widgets.Count == 1 && group.widgets[0] is T)
            {
                // The fallback applies only when the group holds exactly one widget and it is a T.
                // Groups with zero or several widgets give false.
                outWidget = (T)group.widgets[0];
                return true;
            }

            outWidget = null;
            return false;
        }
    }
}
