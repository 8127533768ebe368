/*
 * Runs the A/B test start-up, either from the init queue through InitializeService or directly
 * through Initialize. InitializeAsync sets the static instance, creates the api client and loads
 * the stored service data. It then requests the manifest under a timeout and falls back to the
 * default manifest when the request gives null. The manifest fills TestsData, is compared as JSON
 * with the stored copy, and is saved only when something changed, before Status becomes Ready and
 * the static event fires. SetManifest, SetTestGroup and ResetAbTestData change only what is
 * stored, so their effect shows at the next start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using AbTest.ApiClient.V2;

using CustomExtensions;

using Modules.General;
using Modules.General.Abstraction;
using Modules.General.Data.LocalData.Extensions;
using Modules.General.Data.RemoteData;
using Modules.General.InitializationQueue;
using Modules.General.ServicesInitialization;
using Modules.Hive.Ioc;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using UnityEngine;

using UnityHttp;

namespace AbTest
{
	[InitQueueService]
	public class AbTestService : IAbTestService, IInitializableService
	{
		/// <summary>
		/// Kept by InitializeService so that OnInitializationComplete can run it once
		/// InitializeAsync has finished.
		/// </summary>
		private Action onCompleteCallback;

		public const string AbServiceDataStorage = "ab_service_data_storage";

		private const string TestUrlToggleState = "test_url_toggle_state";

		private const string AbConfigTemplatePath = "ab_config_template.json";

		/// <summary>
		/// Assigned at the start of InitializeAsync, so Instance stays null until initialization
		/// has begun.
		/// </summary>
		private static AbTestService instance;

		private AbTestManifestModel remoteManifestModel;

		private IApiClient apiClient;

		public static event Action OnAbTestServiceInitialized;

		public AbTestServiceStatus Status { get; private set; }

		public bool IsReady
		{
			get { return this.Status == AbTestServiceStatus.Ready; }
		}

		/// <summary>
		/// The stored manifest's group, or the default group when there is none.
		/// </summary>
		public string CurrentGroupName
		{
			get { return this.remoteManifestModel?.ToManifest().GroupId ?? this.GetDefaultGroupName(); }
		}

		/// <summary>
		/// Kept in local data; a stored true makes the next start download from the test URL.
		/// </summary>
		public bool ShouldUseTestUrl
		{
			get { return this.DataStorage.GetValue<bool>(TestUrlToggleState); }
			set { this.DataStorage.StorageValue(TestUrlToggleState, value); }
		}

		public IAbTestManifestModel RemoteManifestModel
		{
			get { return this.remoteManifestModel; }
		}

		public IDictionary<Type, IAbTestData> TestsData { get; set; }

		[Obsolete("Do not use this property. Use Gameplay/AbTestService instead.")]
		public static AbTestService Instance
		{
			get { return instance; }
		}

		private IDataStateService DataStorage
		{
			// The test URL toggle, the service data and the stored manifest all live in this one
			// local data store.
			get => GeneralData.RemoteConfigsLocalData;
		}

		/// <summary>
		/// This is async void, so the caller cannot await it. The callback runs only when
		/// InitializeAsync completes without throwing.
		/// </summary>
		public async void Initialize(IAbTestServiceSettings settings, Action callback)
		{
			await this.InitializeAsync(settings);
			callback?.Invoke();
		}

		/// <summary>
		/// Requests the manifest (waiting at most the settings' timeout), falls back to the default
		/// manifest, fills the tests data and ABTestSettings from it and becomes Ready.
		/// </summary>
		public async Task InitializeAsync(IAbTestServiceSettings settings)
		{
			instance = this;
			this.Status = AbTestServiceStatus.Starting;
			this.TestsData = settings.testsData;

			// The toggle stored by ShouldUseTestUrl switches the testing mode before the api
			// client is created.
			if (this.ShouldUseTestUrl)
			{
				GeneralData.TestingMode = TestingMode.ABTest;
			}

			this.apiClient = settings.CreateApiClient();

			var serviceData = this.LoadServiceData();
			IAbTestManifest manifest;

			// The timeout is given in seconds. For example, a ManifestRequestingTimeout of 5
			// cancels the token after 5 s. The using block disposes the source once the request
			// returns.
			using (var cancellation = new CancellationTokenSource(TimeSpan.FromSeconds(settings.ManifestRequestingTimeout)))
			{
				manifest = await this.apiClient.RequestAbTestManifestAsync(serviceData, cancellation.Token);
			}

			manifest = manifest ?? AbTestManifest.CreateDefault();
			// This is set only when the client is the V2 ApiClient. Otherwise it stays null, and
			// CurrentGroupName falls back to the default group.
			this.remoteManifestModel = (this.apiClient as ApiClient.V2.ApiClient)?.RemoteManifestModel;
			manifest.PopulateTestsData(this.TestsData);

			if (Application.isEditor)
			{
				DumpTestsData(AbConfigTemplatePath, this.TestsData.Values);
			}

			// The whole manifest is compared as JSON with the stored copy, so the version and the
			// data are rewritten only when the content differs.
			var manifestData = JObject.FromObject(manifest);

			if (!JToken.DeepEquals(serviceData.ManifestData, manifestData))
			{
				serviceData.ManifestVersion = this.remoteManifestModel?.RemoteConfig?.Version;
				serviceData.ManifestData = manifestData;
				serviceData.SetModified();
			}

			// IsModified is not serialized, so loaded data starts unmodified. A save happens only
			// when SetModified was called here, or by other code that was given serviceData, such
			// as the manifest request.
			if (serviceData.IsModified)
			{
				this.SaveServiceData(serviceData);
			}

			// Ready is set before the event fires, so handlers already see IsReady as true.
			this.Status = AbTestServiceStatus.Ready;
			OnAbTestServiceInitialized?.Invoke();
		}

		public IAbTestServiceData LoadServiceData()
		{
			return this.DataStorage.GetValue<AbTestServiceData>(AbServiceDataStorage) ?? new AbTestServiceData();
		}

		public void SaveServiceData(IAbTestServiceData serviceData)
		{
			this.DataStorage.StorageValue(AbServiceDataStorage, serviceData);
		}

		/// <summary>
		/// Makes the given group of the model the stored one; it applies from the next start.
		/// </summary>
		public void SetManifest(IAbTestManifestModel model, string groupName, JObject groupData, string eTag)
		{
			// The model must be an AbTestManifestModel; any other implementation throws on this
			// cast.
			this.remoteManifestModel = (AbTestManifestModel) model;

			var abTest = this.remoteManifestModel.ToManifest();

			abTest.GroupId = groupName;
			abTest.Data = groupData;
			// The eTag becomes the stored version, which GetContext later reports as manifestETag.
			this.remoteManifestModel.RemoteConfig.Version = eTag;
			this.DataStorage.StorageValue(ApiClient.V2.ApiClient.AbTestManifestStorage, GeneralSettings.RemoteConfigsPath,
				this.remoteManifestModel);
		}

		/// <summary>
		/// Removes the stored manifest and service data; the next start joins the test afresh.
		/// </summary>
		public void ResetAbTestData()
		{
			// The manifest and the service data are kept under different storages, so each is
			// removed from its own storage.
			this.DataStorage.RemoveData(ApiClient.V2.ApiClient.AbTestManifestStorage);
			this.DataStorage.RemoveData(DataStateServiceExtensions.CommonStorage, AbServiceDataStorage);
		}

		public string GetDefaultGroupName()
		{
			return AbTestManifest.DefaultGroupName;
		}

		public T GetTestData<T>() where T : IAbTestData
		{
			// A missing TestsData or an unregistered type gives default(T), which is null for
			// class types.
			return this.TestsData != null && this.TestsData.TryGetValue(typeof(T), out var data) ? (T) data : default(T);
		}

		/// <summary>
		/// The stored manifest's version and the groups its test listed.
		/// </summary>
		public AbTestContext GetContext()
		{
			// tg is the group's position among the object-valued groups only. For example, for
			// groups {"a":{}, "b":1, "c":{}}, "a" gets 0 and "c" gets 1, which is the index that
			// SetTestGroup expects.
			return new AbTestContext
			{
				manifestETag = this.remoteManifestModel?.RemoteConfig?.Version,
				testGroups = this.GetTestGroups()?
					.Select((group, index) => new AbTestGroupInfo { tg = index, alias = group.Name })
					.ToList(),
			};
		}

		public void SetTestGroup(int index)
		{
			// The index must lie within GetTestGroups. The chosen group's data is stored while the
			// current version is kept.
			var group = this.GetTestGroups()[index];

			this.SetManifest(this.remoteManifestModel, group.Name, (JObject) group.Value,
				this.remoteManifestModel.RemoteConfig.Version);
		}

		private List<JProperty> GetTestGroups()
		{
			// Groups whose value is not a JSON object are left out, so indexes count only object
			// groups.
			return this.remoteManifestModel?.ToManifest().AbTestModel?.Groups?.Properties()
				.Where(group => group.Value is JObject)
				.ToList();
		}

		/// <summary>
		/// Writes the default values of the registered test data, as a template for a group's data.
		/// </summary>
		private static void DumpTestsData(string path, ICollection<IAbTestData> data)
		{
			var main = new JObject();

			foreach (var testData in data)
			{
				// The merge keeps earlier keys and lets later test data overwrite any key they
				// share.
				main.Merge(JObject.FromObject(testData, AbTestServiceUtils.CreateDefaultJsonSerializer()));
			}

			var template = new JObject
			{
				["version"] = AbTestManifest.FormatVersion,
				[AbTestManifest.MainTestDataKey] = main,
			};

			// The file is written under persistentDataPath and replaced on every editor start.
			File.WriteAllText(Path.Combine(Application.persistentDataPath, path), template.ToString(Formatting.Indented));
		}

		public async void InitializeService(IServiceContainer container, Action onCompleteCallback,
			Action<IInitializableService, InitializationStatus> onErrorCallback)
		{
			this.onCompleteCallback = onCompleteCallback;

			try
			{
				await this.InitializeAsync(container.Resolve<IAbTestServiceSettings>());
			}
			catch (Exception exception)
			{
				// On failure the exception is logged and Failed is reported; the complete callback
				// is not called.
				UnityEngine.Debug.LogException(exception);
				onErrorCallback?.Invoke(this, InitializationStatus.Failed);
				return;
			}

			this.OnInitializationComplete();
		}

		private void OnInitializationComplete()
		{
			this.onCompleteCallback?.Invoke();
		}
	}
}
