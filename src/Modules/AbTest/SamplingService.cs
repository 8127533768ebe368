/*
 * Decides, once per module and for good, whether events sampling is on, using the sampling data
 * that the A/B service provides. InitializeService fails unless the A/B service is already Ready.
 * It then loads the stored decisions, runs SetupSampling and writes the storage back.
 * SetupSampling first makes a decision entry for each module in the test data, and only then does
 * PopulateSamplingData write the blocked events into those same entries. The two query methods
 * read the dictionaries built here and give false or null before initialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CustomExtensions;

using Modules.General;
using Modules.General.Abstraction;
using Modules.General.Data.LocalData.Extensions;
using Modules.General.Data.RemoteData;
using Modules.General.InitializationQueue;
using Modules.General.ServicesInitialization;
using Modules.Hive.Ioc;

namespace Modules.AbTest
{
	[InitQueueService]
	public class SamplingService : IInitializableService, IEventsSamplingService
	{
		private const string StorageKey = "app.sampling.new";

		private const string SamplingJoinedEventName = "events_sampling_joined";

		[RequiredAbData]
		private ModulesSamplingAbTestData samplingData;

		/// <summary>
		/// A module's value is its stored decision; IsBlockingEventsEnabledForModule treats a null
		/// or false decision alike.
		/// </summary>
		private Dictionary<string, bool?> blockingEventsStatusPerModule;

		private Dictionary<string, List<string>> blockedEventsPerModule;

		private IAnalyticsManager eventLogger;

		private IAbTestService abTest;

		private IDataStateService dataStorage;

		private SamplingServiceStorage serviceStorage;

		public bool IsBlockingEventsEnabledForModule(string moduleName)
		{
			// This is true only for a module that has a stored decision of true; unknown modules
			// and a service that is not yet initialized give false.
			return moduleName != null && this.blockingEventsStatusPerModule != null &&
				this.blockingEventsStatusPerModule.TryGetValue(moduleName, out var isEnabled) && isEnabled == true;
		}

		/// <summary>
		/// Null for a module without sampling data.
		/// </summary>
		public List<string> FindBlockedEventsListForModule(string moduleName)
		{
			return moduleName != null && this.blockedEventsPerModule != null &&
				this.blockedEventsPerModule.TryGetValue(moduleName, out var blockedEvents) ? blockedEvents : null;
		}

		/// <summary>
		/// Needs the A/B service initialized before it; reads the sampling data from it, decides per module
		/// and stores the decisions.
		/// </summary>
		public void InitializeService(IServiceContainer container, Action onCompleteCallback,
			Action<IInitializableService, InitializationStatus> onErrorCallback)
		{
			this.eventLogger = container.Resolve<IAnalyticsManager>();
			this.abTest = container.Resolve<IAbTestService>();
			this.dataStorage = GeneralData.RemoteConfigsLocalData;

			if (this.abTest == null || !this.abTest.IsReady)
			{
				onErrorCallback?.Invoke(this, InitializationStatus.Failed);
				return;
			}

			this.samplingData = this.abTest.GetTestData<ModulesSamplingAbTestData>();
			// With nothing stored, an empty storage starts the run, so every module gets a fresh
			// decision.
			this.serviceStorage = this.dataStorage.GetValue<SamplingServiceStorage>(StorageKey) ??
				new SamplingServiceStorage { DataPerModule = new Dictionary<string, SamplingServiceStorageDatum>() };
			this.SetupSampling();
			// The storage is written after SetupSampling, so both the decisions and the blocked
			// events persist to later starts.
			this.dataStorage.StorageValue(StorageKey, this.serviceStorage);
			onCompleteCallback?.Invoke();
		}

		/// <summary>
		/// Decides once whether the module joins sampling (by its sampling percent) and keeps the decision;
		/// result is true only when the module joins now. Migration is allowed until the storage is migrated.
		/// </summary>
		private (bool result, bool isMigrationAllowed) TryJoinEventsSamplingForModule(
			SamplingAbTestData testData, SamplingServiceStorage serviceStorage, bool isSamplingMigrationAllowed,
			string moduleName)
		{
			// A module seen for the first time gets an entry here, which PopulateSamplingData
			// later relies on when it indexes DataPerModule.
			if (!serviceStorage.DataPerModule.TryGetValue(moduleName, out var datum))
			{
				datum = serviceStorage.DataPerModule[moduleName] = new SamplingServiceStorageDatum();
			}

			// A module that already has a decision keeps it, and result stays false so that the
			// joined event is sent only once.
			if (datum.IsEventSamplingEnabled != null)
			{
				return (false, isSamplingMigrationAllowed);
			}

			// Next(0, 100) gives 0 to 99. With samplingPercent 30, the values 0 to 29 join, about
			// 30%; 0 never joins and 100 always does.
			datum.IsEventSamplingEnabled = new Random().Next(0, 100) < testData.samplingPercent;

			return (datum.IsEventSamplingEnabled.Value, isSamplingMigrationAllowed);
		}

		private void SetupSampling()
		{
			this.blockingEventsStatusPerModule = new Dictionary<string, bool?>();

			var isMigrationAllowed = !this.serviceStorage.IsEventSamplingMigrated;

			foreach (var module in this.samplingData?.modulesSampling ?? new Dictionary<string, SamplingAbTestData>())
			{
				bool joined;

				(joined, isMigrationAllowed) = this.TryJoinEventsSamplingForModule(module.Value, this.serviceStorage,
					isMigrationAllowed, module.Key);
				// The status comes from the stored decision, so modules decided in earlier runs
				// are covered as well.
				this.blockingEventsStatusPerModule[module.Key] =
					this.serviceStorage.DataPerModule[module.Key].IsEventSamplingEnabled;

				if (joined)
				{
					this.SendEventSamplingJoinedEvent(module.Key);
				}
			}

			// The flag is set after every module has been handled and is saved along with the rest
			// of the storage.
			this.serviceStorage.IsEventSamplingMigrated = true;
			// This must run after the loop, because it indexes the entries that the loop created
			// for each module.
			this.PopulateSamplingData(out this.blockedEventsPerModule, this.samplingData);
		}

		private void SendEventSamplingJoinedEvent(string moduleName)
		{
			this.eventLogger?.SendEvent(SamplingJoinedEventName, new Dictionary<string, string> { { "module", moduleName } });
		}

		/// <summary>
		/// Gives each module's blocked events and keeps them in the storage; false when there is no sampling data.
		/// </summary>
		private bool PopulateSamplingData(out Dictionary<string, List<string>> blockedEvents,
			ModulesSamplingAbTestData samplingData)
		{
			blockedEvents = new Dictionary<string, List<string>>();

			if (samplingData?.modulesSampling == null || samplingData.modulesSampling.Count == 0)
			{
				return false;
			}

			foreach (var module in samplingData.modulesSampling)
			{
				blockedEvents[module.Key] = module.Value.blockedEvents ?? new List<string>();
				// The list is shared with blockedEventsPerModule, and a null list from the test
				// data becomes an empty one.
				this.serviceStorage.DataPerModule[module.Key].EventSamplingData = blockedEvents[module.Key];
			}

			return true;
		}

		[Serializable]
		private class SamplingServiceStorage
		{
			public bool IsEventSamplingMigrated;

			public Dictionary<string, SamplingServiceStorageDatum> DataPerModule;
		}

		[Serializable]
		private class SamplingServiceStorageDatum
		{
			public List<string> EventSamplingData;

			public bool? IsEventSamplingEnabled;
		}
	}
}
