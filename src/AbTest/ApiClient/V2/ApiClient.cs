/*
 * Base for clients that fetch an A/B test manifest, keep a cached copy in local storage and
 * reconcile the two on each request. RequestAbTestManifestAsync loads the cached model, asks the
 * subclass's DownloadManifestAsync for a new manifest with the cached version as eTag, merges
 * them, saves on change and reports the outcome through EventLogger events. remoteManifestModel is
 * the state these steps share: MergeManifests may replace it, SaveRemoteManifest writes it and the
 * event methods attach it. Subclasses use CreateManifestFromJson to parse downloaded text; it logs
 * failures and yields null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Modules.General;
using Modules.General.Abstraction;
using Modules.General.Data.LocalData;
using Modules.General.Data.LocalData.Extensions;
using Modules.General.Data.RemoteData;
using Modules.General.Data.RemoteEvents;
using Modules.General.Data.RemoteEvents.Events;

namespace AbTest.ApiClient.V2
{
    /// <summary>
    /// Provides the basic functionality of the remote configs download logic,
    /// e.g. saving to and local/remote settings merging.
    /// </summary>
    public abstract class ApiClient : IApiClient
    {
        /// <summary>
        /// One storage area holds both the whole model, under RemoteConfigsPath, and each group's
        /// data, under "name/group".
        /// </summary>
        public const string AbTestManifestStorage = "ab_test_manifest_storage";

        private const string AbTestManifestNoInternetErrorDescription = 
            "Failed to receive remote manifest due to lack of internet connection.";

        private const string AbTestManifestTimedOutErrorDescription =
            "Failed to receive remote manifest due to timeout.";

        private const string AbTestManifestParseErrorDescription = 
            "Failed to parse AB Test manifest.";

        private const string AbTestManifestNoErrorDescription = "";

        /// <summary>
        /// Working copy for the current request; null until a cached or downloaded manifest exists.
        /// </summary>
        internal AbTestManifestModel remoteManifestModel;

        protected ApiClient(IEventLogger eventLogger)
        {
            this.EventLogger = eventLogger;
        }

        public string LocalManifestGroup
        {
            get
            {
                // Empty string when nothing is cached; subclasses pass it to their manifest
                // builders as the already assigned group.
                return this.RemoteManifestModel?.ToManifest()?.GroupId ?? "";
            }
        }
        public IEventLogger EventLogger { get; }
        internal AbTestManifestModel RemoteManifestModel => this.remoteManifestModel;

        private IDataStateService DataStorage => GeneralData.RemoteConfigsLocalData;

        public async Task<IAbTestManifest> RequestAbTestManifestAsync(
            IAbTestServiceData serviceData, 
            CancellationToken cancellationToken)
        {
            // Must run before DownloadManifestAsync, because the cached version becomes the eTag
            // and subclasses read LocalManifestGroup from this model.
            this.LoadRemoteManifest();

            var localManifest = this.remoteManifestModel?.ToManifest();
            var (httpResponseCode, remoteManifest, eTag) = await this.DownloadManifestAsync(
                this.remoteManifestModel?.RemoteConfig?.Version, cancellationToken);
            var parseStatus = AbTestManifestErrorStatus.Success;

            // A cancelled request sends the bail-out event and returns whatever was cached,
            // possibly null, without merging or saving.
            if (cancellationToken.IsCancellationRequested)
            {
                this.SendEventUserBailOutEvent();

                return this.RemoteManifestModel?.ToManifest();
            }

            // A 304 means the cached version is still current; it is reported with the
            // NoInternetError status instead of Success.
            if (httpResponseCode == (int) ResponseCode.NotModified)
            {
                parseStatus = AbTestManifestErrorStatus.NoInternetError;
            }

            // With nothing cached and nothing downloaded, the status becomes ParseError unless it
            // was a 304, and the joined event carries no test name or group.
            if (localManifest == null && remoteManifest == null)
            {
                if (parseStatus != AbTestManifestErrorStatus.NoInternetError)
                {
                    parseStatus = AbTestManifestErrorStatus.ParseError;
                }
                
                this.SendTestJoinedEvent(localManifest, parseStatus);
                    
                return null;
            }

            // May swap both localManifest and remoteManifestModel for the downloaded test.
            var hasManifestChanged = this.MergeManifests(
                ref localManifest, remoteManifest, httpResponseCode, eTag);

            if (hasManifestChanged)
            {
                this.SaveRemoteManifest();
            }

            if (localManifest != null)
            {
                // Data stored earlier under "name/group" replaces the manifest's own Data when
                // present.
                this.remoteManifestModel.AbTest.Data =
                    DataStorage.GetValue<JObject>(
                        AbTestManifestStorage,
                        $"{localManifest.Name}/{localManifest.GroupId}") ?? 
                    localManifest.Data;
            }
            
            this.SendTestJoinedEvent(localManifest, parseStatus);

            // Returns the model rather than localManifest, so the replaced Data is included.
            return this.RemoteManifestModel.ToManifest();
        }

        private protected abstract Task<(int httpResponseCode, AbTestManifest manifest, string eTag)> 
            DownloadManifestAsync(string eTag, CancellationToken cancellationToken);

        /// <summary>
        /// Sets remoteManifestModel to the cached copy, or to null when none is stored.
        /// </summary>
        private void LoadRemoteManifest()
        {
            this.remoteManifestModel =
                DataStorage.GetValue<AbTestManifestModel>(
                    AbTestManifestStorage,
                    GeneralSettings.RemoteConfigsPath);
        }

        /// <summary>
        /// Fills in missing config sections, then writes nothing if the test has no Data. Otherwise
        /// it writes the whole model and, separately, the test's Data under "name/group", which the
        /// request reads back later.
        /// </summary>
        private void SaveRemoteManifest()
        {
            if (this.remoteManifestModel == null)
            {
                return;
            }
            
            if (this.remoteManifestModel.RemoteConfig == null)
            {
                this.remoteManifestModel.RemoteConfig = new RemoteConfigModel();
            }
            
            if (this.remoteManifestModel.RemoteConfig.Data == null)
            {
                this.remoteManifestModel.RemoteConfig.Data = new JObject();
            }

            if (this.remoteManifestModel.AbTest == null)
            {
                this.remoteManifestModel.AbTest = new AbTestDataModel();
            }

            var abTestData = this.remoteManifestModel.AbTest.Data;

            if (abTestData == null)
            {
                return;
            }

            DataStorage.StorageValue(
                AbTestManifestStorage,
                GeneralSettings.RemoteConfigsPath,
                this.remoteManifestModel);

            var manifest = this.remoteManifestModel.ToManifest();

            DataStorage.StorageValue(
                AbTestManifestStorage,
                $"{manifest.Name}/{manifest.GroupId}",
                abTestData);
        }

        /// <summary>
        /// Returns true when the model must be saved. With no download nothing changes, and with no
        /// cache the download is adopted whole. Otherwise the new eTag is set in memory and the
        /// test is replaced only if name, group or rank differ; e.g. same name and group but rank 1
        /// versus 2 means replace and save.
        /// </summary>
        private bool MergeManifests(
            ref AbTestManifest localManifest, AbTestManifest remoteManifest, int httpResponseCode, string eTag)
        {
            if (remoteManifest == null)
            {
                return false;
            }

            bool result;
            
            if (localManifest == null)
            {
                localManifest = remoteManifest;
                // The downloaded eTag becomes the version, so the next request sends it back.
                this.remoteManifestModel = new AbTestManifestModel
                {
                    AbTest       = remoteManifest.AbTestModel,
                    RemoteConfig = new RemoteConfigModel
                    {
                        Version = eTag
                    }
                };
                
                result = true;
            }
            else
            {
                this.remoteManifestModel.RemoteConfig.Version = eTag;

                var remoteName  = remoteManifest.Name;
                var localName   = localManifest.Name;
                var remoteGroup = remoteManifest.GroupId;
                var localGroup  = localManifest.GroupId;

                result = !string.Equals(remoteName, localName, StringComparison.Ordinal) 
                         || !string.Equals(remoteGroup, localGroup, StringComparison.Ordinal) 
                         || remoteManifest.Rank != localManifest.Rank;

                if (result)
                {
                    localManifest = remoteManifest;
                    this.remoteManifestModel.AbTest = remoteManifest.AbTestModel;
                }
            }

            return result;
        }

        /// <summary>
        /// Conversion errors are logged and turned into null, so a malformed manifest is handled
        /// like a missing one.
        /// </summary>
        private AbTestManifest CreateManifestFromJson(JObject json)
        {
            try
            {
                return json.ToObject<AbTestManifest>();
            }
            catch (Exception exception)
            {
                this.EventLogger.Error(exception.ToString());
            }

            return null;
        }

        /// <summary>
        /// Syntax errors from JObject.Parse are caught the same way and also give null.
        /// </summary>
        private protected AbTestManifest CreateManifestFromJson(string json)
        {
            try
            {
                return this.CreateManifestFromJson(JObject.Parse(json));
            }
            catch (Exception exception)
            {
                this.EventLogger.Error(exception.ToString());
            }

            return null;
        }

        private void SendEventUserBailOutEvent()
        {
            // The bail-out event is always labelled ParseError.
            var eventData = new AbTestEventData
            {
                RemoteManifestModel = this.remoteManifestModel,
                ParseStatus         = AbTestManifestErrorStatus.ParseError,
            };
            var eventName = RemoteEventAttribute.Attribute<AbTestEventUserBailOut>().EventName;

            this.EventLogger.Event(eventName, eventData);
        }

        /// <summary>
        /// manifest may be null; the test name and group are then null.
        /// </summary>
        private void SendTestJoinedEvent(AbTestManifest manifest, AbTestManifestErrorStatus status)
        {
            var eventData = new AbTestEventData
            {
                AbTestName          = manifest?.Name,
                AbTestGroupName     = manifest?.GroupId,
                RemoteManifestModel = this.remoteManifestModel,
                ParseStatus         = status,
            };
            var eventName = RemoteEventAttribute.Attribute<AbTestEventJoinedTestGroup>().EventName;

            this.EventLogger.Event(eventName, eventData);
        }

        private void SendConfigChangedEvent(AbTestManifest manifest)
        {
            // Carries only the test name and group, without the model or status; manifest must not
            // be null.
            var eventData = new AbTestEventData
            {
                AbTestName               = manifest.Name,
                AbTestGroupName          = manifest.GroupId,
            };
            var eventName = RemoteEventAttribute.Attribute<AbTestConfigChangedEvent>().EventName;

            this.EventLogger.Event(eventName, eventData);
        }
    }
}
