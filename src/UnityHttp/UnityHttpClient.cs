/*
 * All requests go through one shared HttpClient. The whole body is read as text, and a failed
 * request gives a response with status 0 and null text.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Http.Abstraction;

namespace UnityHttp
{
    /// <summary>Sends requests as UnityWebRequest does: a network failure or a cancellation ends the request with status 0 instead of throwing.</summary>
    public class UnityHttpClient : IHttpClient
    {
        /// <summary>
        /// A single static client is shared by all instances, so its connections are reused.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        public async Task<IHttpResponse> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            try
            {
                // Error status codes do not throw here. Only the two caught exception types become
                // a status-0 response; any other exception propagates.
                HttpResponseMessage message = await Client.SendAsync(request, cancellationToken);
                return new UnityHttpResponse(message, await message.Content.ReadAsStringAsync(cancellationToken));
            }
            catch (Exception exception) when (exception is HttpRequestException || exception is OperationCanceledException)
            {
                // This response has no headers, so its ETag is null.
                return new UnityHttpResponse(new HttpResponseMessage((HttpStatusCode) 0), null);
            }
        }
    }
}
