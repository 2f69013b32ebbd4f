using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Tests.Foundation
{
    /// <summary>
    /// A listener on 127.0.0.1 that answers with a test's handler, and serves an OpenID Connect discovery document and
    /// a client-credentials token endpoint so that 024's token manager can sign in.
    /// </summary>
    public sealed class LoopbackServer : IDisposable
    {
        public const string Token = "test-token";

        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<HttpListenerRequest, string, Reply> _handler;

        public LoopbackServer(Func<HttpListenerRequest, string, Reply> handler)
        {
            _handler = handler;
            Port = FreePort();
            BaseUrl = $"http://127.0.0.1:{Port}";
            _listener.Prefixes.Add(BaseUrl + "/");
            _listener.Start();
            Task.Run(Serve);
        }

        public int Port { get; }

        /// <summary>
        /// A port on 127.0.0.1 that nothing listens on now.
        /// </summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public string BaseUrl { get; }

        /// <summary>
        /// Each request as "METHOD path?query", with the Authorization header after a space.
        /// </summary>
        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();

                var path = context.Request.Url.AbsolutePath;
                Reply reply;
                if (path == "/.well-known/openid-configuration")
                    reply = Reply.Json(200, $"{{\"issuer\":\"{BaseUrl}\",\"jwks_uri\":\"{BaseUrl}/jwks\",\"token_endpoint\":\"{BaseUrl}/connect/token\"}}");
                else if (path == "/jwks")
                    reply = Reply.Json(200, "{\"keys\":[]}");
                else if (path == "/connect/token")
                    reply = Reply.Json(200, $"{{\"access_token\":\"{Token}\",\"token_type\":\"Bearer\",\"expires_in\":3600}}");
                else
                {
                    Requests.Enqueue($"{context.Request.HttpMethod} {context.Request.Url.PathAndQuery} {context.Request.Headers["Authorization"]}");
                    reply = _handler(context.Request, body);
                }

                context.Response.StatusCode = reply.Status;
                if (reply.Location != null)
                    context.Response.Headers["Location"] = reply.Location;
                var bytes = Encoding.UTF8.GetBytes(reply.Body ?? string.Empty);
                context.Response.ContentType = reply.ContentType;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();

        public class Reply
        {
            public int Status { get; set; }
            public string Body { get; set; }
            public string Location { get; set; }
            public string ContentType { get; set; } = "application/json";

            public static Reply Json(int status, string body, string location = null) =>
                new Reply { Status = status, Body = body, Location = location };

            public static Reply Html(string page) => new Reply { Status = 200, Body = page, ContentType = "text/html" };
        }
    }
}
