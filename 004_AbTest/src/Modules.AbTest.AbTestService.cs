using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using AbTest.ApiClient.V2;

using CustomExtensions;

using Modules.General;
using Modules.General.Abstraction;
using Modules.General.InitializationQueue;
using Modules.General.ServicesInitialization;
using Modules.Hive.Ioc;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using UnityEngine;

using UnityHttp;

namespace AbTest
{
	/// <summary>
	/// The attribute marks this class as a service for the initialization queue.
	/// </summary>
	[InitQueueService]
	public class AbTestService : IAbTestService, IInitializableService
	{
		private Action onCompleteCallback;

		/// <summary>
		/// Public key under which service data is stored, so other code can read the same entry.
		/// </summary>
		public const string AbServiceDataStorage = "ab_service_data_storage";

		private const string TestUrlToggleState = "test_url_toggle_state";

		private const string AbConfigTemplatePath = "ab_config_template.json";

		private static AbTestService instance;

		private AbTestManifestModel remoteManifestModel;

		private IApiClient apiClient;

		public static event Action OnAbTestServiceInitialized;

		public AbTestServiceStatus Status { get; private set; }

		/// <summary>
		/// Reports false regardless of Status.
		/// </summary>
		public bool IsReady
		{
			get { return false; }
		}

		/// <summary>
		/// Returns null, so callers must not assume a group name is present.
		/// </summary>
		public string CurrentGroupName
		{
			get { return null; }
		}

		/// <summary>
		/// The setter discards the value, and the getter always returns false.
		/// </summary>
		public bool ShouldUseTestUrl
		{
			get { return false; }
			set { }
		}

		public IAbTestManifestModel RemoteManifestModel
		{
			get { return null; }
		}

		public IDictionary<Type, IAbTestData> TestsData { get; set; }

		/// <summary>
		/// Returns null, so code must not rely on this static accessor.
		/// </summary>
		[Obsolete("Do not use this property. Use Gameplay/AbTestService instead.")]
		public static AbTestService Instance
		{
			get { return null; }
		}

		private IDataStateService DataStorage
		{
			get => null;
		}

		public void Initialize(IAbTestServiceSettings settings, Action callback)
		{
		}

		public async Task InitializeAsync(IAbTestServiceSettings settings)
		{
		}

		public IAbTestServiceData LoadServiceData()
		{
			return null;
		}

		public void SaveServiceData(IAbTestServiceData serviceData)
		{
		}

		public void SetManifest(IAbTestManifestModel model, string groupName, JObject groupData, string eTag)
		{
		}

		public void ResetAbTestData()
		{
		}

		public string GetDefaultGroupName()
		{
			return null;
		}

		/// <summary>
		/// Returns default(T), which is null for reference types, regardless of TestsData.
		/// </summary>
		public T GetTestData<T>() where T : IAbTestData
		{
			return default(T);
		}

		private static void DumpTestsData(string path, ICollection<IAbTestData> data)
		{
		}

		public void InitializeService(IServiceContainer container, Action onCompleteCallback,
			Action<IInitializableService, InitializationStatus> onErrorCallback)
		{
		}

		private void OnInitializationComplete()
		{
		}
	}
}
