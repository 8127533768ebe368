/*
 * Response from IHttpClient: body text, ETag and the underlying message.
 */
using System.Net.Http;

namespace Http.Abstraction
{
    public interface IHttpResponse
    {
        string Text { get; }

        string ETag { get; }

        HttpResponseMessage HttpResponseMessage { get; }
    }
}
