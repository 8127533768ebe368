/*
 * Maps stored manifest JSON with remote_config and ab_test sections onto private concrete models
 * and exposes them through interface-typed properties. The interface setters keep a value only if
 * it is the concrete type, and any other implementation is stored as null. ToManifest wraps both
 * sections in an AbTestManifest.
 */
using Newtonsoft.Json;
using Modules.General.Abstraction;

namespace AbTest.ApiClient.V2
{
    internal class AbTestManifestModel : IAbTestManifestModel
    {
        [JsonProperty(PropertyName = "remote_config")]
        private RemoteConfigModel RemoteConfigModel { get; set; }
        
        [JsonProperty(PropertyName = "ab_test")]
        private AbTestDataModel AbTestDataModel { get; set; }

        [JsonIgnore]
        public IAbTestDataModel AbTest
        {
            get => this.AbTestDataModel;
            set => this.AbTestDataModel = value as AbTestDataModel;
        }
        
        [JsonIgnore]
        public IRemoteConfigModel RemoteConfig
        {
            get => this.RemoteConfigModel;
            set => this.RemoteConfigModel = value as RemoteConfigModel;
        }

        public AbTestManifest ToManifest()
        {
            return new AbTestManifest
            {
                RemoteConfig = this.RemoteConfigModel,
                AbTestModel  = this.AbTestDataModel,
            };
        }
    }
}
