using System;
using System.Collections.Generic;

using CustomExtensions;

using Modules.General;
using Modules.General.Abstraction;
using Modules.General.InitializationQueue;
using Modules.General.ServicesInitialization;
using Modules.Hive.Ioc;

namespace Modules.AbTest
{
	/// <summary>
	/// The attribute marks this class as a service for the initialization queue.
	/// </summary>
	[InitQueueService]
	public class SamplingService : IInitializableService, IEventsSamplingService
	{
		/// <summary>
		/// Storage key for the persisted per-module sampling state.
		/// </summary>
		private const string StorageKey = "app.sampling.new";

		[RequiredAbData]
		private ModulesSamplingAbTestData samplingData;

		/// <summary>
		/// Nullable values give three states per module: enabled, disabled, or not yet decided.
		/// </summary>
		private Dictionary<string, bool?> blockingEventsStatusPerModule;

		private Dictionary<string, List<string>> blockedEventsPerModule;

		private IAnalyticsManager eventLogger;

		private IAbTestService abTest;

		private IDataStateService dataStorage;

		private SamplingServiceStorage serviceStorage;

		/// <summary>
		/// Returns false for every module name, including null.
		/// </summary>
		public bool IsBlockingEventsEnabledForModule(string moduleName)
		{
			return false;
		}

		/// <summary>
		/// Returns null for every module name, so callers must handle a null list.
		/// </summary>
		public List<string> FindBlockedEventsListForModule(string moduleName)
		{
			return null;
		}

		public void InitializeService(IServiceContainer container, Action onCompleteCallback,
			Action<IInitializableService, InitializationStatus> onErrorCallback)
		{
		}

		/// <summary>
		/// Returns the join result and a flag for whether migration is allowed, as a tuple.
		/// </summary>
		private (bool result, bool isMigrationAllowed) TryJoinEventsSamplingForModule(
			SamplingAbTestData testData, SamplingServiceStorage serviceStorage, bool isSamplingMigrationAllowed,
			string moduleName)
		{
			return (false, false);
		}

		private void SetupSampling()
		{
		}

		private void SendEventSamplingJoinedEvent(string moduleName)
		{
		}

		/// <summary>
		/// The out parameter is set to null and false is returned for any input.
		/// </summary>
		private bool PopulateSamplingData(out Dictionary<string, List<string>> blockedEvents,
			ModulesSamplingAbTestData samplingData)
		{
			blockedEvents = null;
			return false;
		}

		[Serializable]
		private class SamplingServiceStorage
		{
			/// <summary>
			/// Records whether event sampling has been migrated, so the flag persists with the
			/// stored state.
			/// </summary>
			public bool IsEventSamplingMigrated;

			public Dictionary<string, SamplingServiceStorageDatum> DataPerModule;
		}

		[Serializable]
		private class SamplingServiceStorageDatum
		{
			public List<string> EventSamplingData;

			/// <summary>
			/// Null means no sampling decision is stored for the module.
			/// </summary>
			public bool? IsEventSamplingEnabled;
		}
	}
}
