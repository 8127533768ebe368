using System.Net.Http;
using Http.Abstraction;
using UnityHttp;

namespace Http
{
    public class HttpClientFactory
    {
        public IHttpClient CreateHttpClient()
        {
            return new UnityHttpClient();
        }

        /// <summary>A GET request carrying the device id and, when there is one, the stored version under eTagKey.</summary>
        public HttpRequestMessage CreateHttpGetRequest(string deviceId, string url, string eTagKey, string eTag)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.TryAddWithoutValidation("X-Device-Id", deviceId);
            if (!string.IsNullOrEmpty(eTag))
            {
                request.Headers.TryAddWithoutValidation(eTagKey, eTag);
            }

            return request;
        }
    }
}
