/*
 * Downloads the manifest over HTTP for the configured project, sending the cached version as an
 * eTag so the server can answer 304. The response text first goes through ManifestConverter with
 * the cached group. If that gives nothing, an empty body yields a null manifest, and other bodies
 * are parsed as JSON, where an object with an error field counts as no manifest. The status code
 * and response ETag are returned in every case.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Http;
using Http.Abstraction;
using Newtonsoft.Json.Linq;
using Modules.General.Abstraction;
using Modules.General.Data.RemoteData;

namespace AbTest.ApiClient.V2
{
    public sealed class WebApiClient : ApiClient
    {
        private const string TestUrlPrefix  = "test";

        /// <summary>
        /// Created on the first download and reused afterwards.
        /// </summary>
        private IHttpClient httpClient;

        private readonly string projectName;

        public WebApiClient(string projectName, IEventLogger eventLogger) : base(eventLogger)
        {
            this.projectName = projectName;
        }

        private string ManifestUrl => GeneralData.RemoteDataApi.GetDownloadUrl(this.projectName);

        private protected override async Task<(int httpResponseCode, AbTestManifest manifest, string eTag)> 
            DownloadManifestAsync(string eTag, CancellationToken cancellationToken)
        {
            if (this.httpClient == null)
            {
                this.httpClient = GeneralData.HttpClientFactory.CreateHttpClient();
            }

            var url = this.ManifestUrl;
        
            // In A/B testing mode, "test/" is appended to the project's download URL.
            if (GeneralData.TestingMode == TestingMode.ABTest)
            {
                url += TestUrlPrefix + "/";
            }
            
            var httpRequest = GeneralData.HttpClientFactory.CreateHttpGetRequest(
                GeneralSettings.DeviceId, url, GeneralSettings.RemoteConfigsETagKey, eTag);
            var response = await this.httpClient.SendAsync(httpRequest, cancellationToken);
            
            var abTestResponseText = response.Text;
            var convertedManifest = ManifestConverter.Deserialize(abTestResponseText, this.LocalManifestGroup);

            if (convertedManifest != null)
            {
                return ((int) response.HttpResponseMessage.StatusCode, convertedManifest, response.ETag);
            }
            
            // A 304, a failed or a cancelled request has no body to parse.
            if (string.IsNullOrEmpty(abTestResponseText))
            {
                return ((int) response.HttpResponseMessage.StatusCode, null, response.ETag);
            }

            // Arrays or other non-object JSON skip the error check and reach
            // CreateManifestFromJson, which gives null for them.
            var remoteJToken = JToken.Parse(abTestResponseText);
            if (remoteJToken is JObject remoteConfigResponse)
            {
                var errorToken = remoteConfigResponse["error"];

                if (errorToken != null)
                {
                    // Clearing the text makes CreateManifestFromJson log a failure and return
                    // null.
                    abTestResponseText = null;
                }
            }
                
            var abTestManifest = this.CreateManifestFromJson(abTestResponseText);
            
            return ((int) response.HttpResponseMessage.StatusCode, abTestManifest, response.ETag);
        }
    }
}
