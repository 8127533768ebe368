/*
 * A parsed remote config body, made of its A/B test part and its remote_config part.
 */
namespace Modules.General.Abstraction
{
    public interface IAbTestManifestModel
    {
        IAbTestDataModel AbTest { get; set; }

        IRemoteConfigModel RemoteConfig { get; set; }
    }
}
