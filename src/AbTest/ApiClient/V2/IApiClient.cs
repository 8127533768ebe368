/*
 * Extends the general client contract with the cached manifest's group and an async request
 * returning the reconciled A/B test manifest.
 */
using System.Threading;
using System.Threading.Tasks;
using Modules.General.Abstraction;

namespace AbTest.ApiClient.V2
{
    /// <summary>
    /// A contract for api client.
    /// </summary>
    public interface IApiClient : AbTest.IApiClient
    {
        string LocalManifestGroup { get; }
        
        Task<IAbTestManifest> RequestAbTestManifestAsync(IAbTestServiceData serviceData, CancellationToken cancellationToken);
    }
}
