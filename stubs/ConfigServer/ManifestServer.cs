// Stand-in for the remote config server the A/B service downloads its manifest from: serves the text of
// one manifest file at every path on 127.0.0.1, with an ETag of its content, and answers 304 with no body
// when the request's If-None-Match is that ETag. The file is read on every request.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ConfigServer
{
    public sealed class ManifestServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        /// <param name="manifestFile">The file served.</param>
        /// <param name="port">The port; 0 takes a free one.</param>
        public ManifestServer(string manifestFile, int port = 0)
        {
            ManifestFile = manifestFile;
            Port = port == 0 ? FreePort() : port;
            listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
        }

        public string ManifestFile { get; }

        public int Port { get; }

        public string Endpoint => $"http://127.0.0.1:{Port}/";

        /// <summary>How long each answer waits (a slow network).</summary>
        public TimeSpan Delay { get; set; }

        public ManifestServer Start()
        {
            listener.Start();
            Task.Run(Serve);
            return this;
        }

        public void Dispose()
        {
            listener.Close();
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }

                _ = Task.Run(() => Answer(context));
            }
        }

        private async Task Answer(HttpListenerContext context)
        {
            await Task.Delay(Delay);
            byte[] body = File.ReadAllBytes(ManifestFile);
            string eTag = "\"" + Convert.ToHexString(SHA256.HashData(body), 0, 8).ToLowerInvariant() + "\"";
            HttpListenerResponse response = context.Response;
            response.Headers["ETag"] = eTag;
            if (context.Request.Headers["If-None-Match"] == eTag)
            {
                response.StatusCode = 304;
                body = Array.Empty<byte>();
            }
            else
            {
                response.ContentType = "application/json";
                response.ContentLength64 = body.Length;
            }

            Console.WriteLine($"ConfigServer: {context.Request.HttpMethod} {context.Request.Url.AbsolutePath} -> {response.StatusCode}");
            try
            {
                await response.OutputStream.WriteAsync(body);
                response.Close();
            }
            catch (Exception exception) when (exception is HttpListenerException || exception is ObjectDisposedException || exception is IOException)
            {
            }
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
