using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Http.Abstraction
{
    public interface IHttpClient
    {
        /// <summary>Sends the request; a failed or cancelled one gives a response with status 0 and no text.</summary>
        Task<IHttpResponse> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken);
    }
}
