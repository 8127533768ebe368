/*
 * Pairs a response message with its body text, which was already read.
 */
using System.Net.Http;
using Http.Abstraction;

namespace UnityHttp
{
    public class UnityHttpResponse : IHttpResponse
    {
        public UnityHttpResponse(HttpResponseMessage httpResponseMessage, string text)
        {
            HttpResponseMessage = httpResponseMessage;
            Text = text;
        }

        public string Text { get; }

        /// <summary>
        /// The tag keeps its quotes; it is null without an ETag header.
        /// </summary>
        public string ETag => HttpResponseMessage.Headers.ETag?.Tag;

        public HttpResponseMessage HttpResponseMessage { get; }
    }
}
