/*
 * Analytics is started before the queue exists, so the queue can use that same instance. The queue
 * creates its services and registers them in its constructor, so Ab can be read before Run. Game
 * then adds the settings and analytics entries. Advertising starts only after the whole queue
 * completes, because it needs the A/B test data. The dev menu opens at once, without waiting.
 */
using AbTest;
using AbTest.ApiClient.V2;
using Modules.AbTest;
using Modules.AmplitudeAnalytics;
using Modules.General.Abstraction;
using Modules.General.InitializationQueue;
using Modules.General.ServicesInitialization;
using Modules.MoPub;
using QuareTix.V2;
using UnityEngine;

namespace QuareTix
{
    /// <summary>
    /// The program's start: starts the services (the initialization queue with the A/B test and sampling
    /// services, analytics, advertising) and opens the V2 dev menu.
    /// </summary>
    public class Game : MonoBehaviour
    {
        /// <summary>
        /// These are serialized defaults; the values set on the component in the scene replace
        /// them.
        /// </summary>
        [SerializeField] private string abTestEndpoint = "http://127.0.0.1:8085/";
        [SerializeField] private string projectName = "game";
        [SerializeField] private int manifestRequestingTimeout = 5;

        public static IAbTestService Ab { get; set; }

        public static GameUI UI { get; } = new GameUI();

        private void Start()
        {
            var analytics = new AmplitudeAnalyticsServiceImplementor();
            StartService(analytics);

            // The A/B test service is initialized first, then the sampling service.
            var queue = new InitQueue(typeof(AbTestService), typeof(SamplingService));
            // These are registered before Run, so the services find them in the container they
            // get. They also replace any entry the created services made for the same types.
            queue.Container.Register(typeof(IAnalyticsManager), analytics);
            queue.Container.Register(typeof(IAbTestServiceSettings), new AbTestServiceSettings(analytics)
            {
                Endpoint = abTestEndpoint,
                ProjectName = projectName,
                ManifestRequestingTimeout = manifestRequestingTimeout,
                TestData = new IAbTestData[] { new MoPubAbTestKeysData() },
            });
            // Ab holds the service before it is initialized. It is null if no service was
            // registered under IAbTestService, because lookup is by exact type.
            Ab = queue.Container.Resolve<IAbTestService>();
            // A service that reports an error only reaches this logger, so OnServicesInitialized,
            // and with it advertising, never runs.
            queue.Run(OnServicesInitialized, (service, status) => Debug.LogError($"{service.GetType().Name}: {status}"));

            OpenDevMenu();
        }

        private void OnServicesInitialized()
        {
            Debug.Log($"A/B test ready, group: {Ab.CurrentGroupName}");
            // This uses the MoPub keys of the current A/B group, which are known only now.
            StartService(new MoPubAdvertisingServiceImplementor(Ab.GetTestData<MoPubAbTestKeysData>()));
        }

        /// <summary>
        /// The handler is attached before Initialize so that a completion raised during Initialize
        /// is not missed. Consent is always given as true.
        /// </summary>
        private static void StartService(IInitializable service)
        {
            service.OnServiceInitialized += (initialized, status) => Debug.Log($"{initialized.GetType().Name} started: {status}");
            service.PreInitialize();
            service.SetUserConsent(true);
            service.Initialize();
        }

        private static void OpenDevMenu()
        {
            // Instantiate throws if no DevContent asset is found in Resources.
            DevContent content = Instantiate(Resources.Load<DevContent>(nameof(DevContent)));
            content.AddTransparencySlider();
            content.AddBuildInfoWidget();
            content.AddSaveLoadButtons();
            // Each model gets its own tab, named after its icon.
            content.AddWidget(new AbTestModel(), content.tabs.AddTab(nameof(TabIcon.Flask)));
            content.AddWidget(new ColorSchemeModel(), content.tabs.AddTab(nameof(TabIcon.Palette)));
            content.AddWidget(new StaticCameraUtilitiesModel(), content.tabs.AddTab(nameof(TabIcon.Image)));
        }

        public class GameUI
        {
            /// <summary>
            /// This is valid only once the dev menu exists, because the manager reads
            /// DevContent.Instance.
            /// </summary>
            public Popup GetModalWindow() => UACommonModalManager.ModalWindow;
        }
    }
}
