// Stand-in for the server's micro services (and their token service): a plain HTTP server on 127.0.0.1 that keeps
// what the clients send in memory and answers it back; it commands no machine and checks no licence as valid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    /// <summary>
    /// The stand-in server: <c>new StubServer(0).Start()</c> listens on a free port of 127.0.0.1 until it is disposed.
    /// </summary>
    public sealed class StubServer : IDisposable
    {
        /// <summary>
        /// The licence state that the validation route answers, always: <c>Invalid</c> (2) of <c>LicenseValidationStates</c>.
        /// </summary>
        private const int LicenseInvalid = 2;

        private static readonly JsonSerializerSettings ReadSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        private readonly ServerSettings _settings;
        private readonly ResourceStore _store;
        private readonly HttpListener _listener = new HttpListener();

        /// <summary>
        /// A server with the settings of the file beside it, on <paramref name="port"/> (0: a free one).
        /// </summary>
        public StubServer(int port) : this(WithPort(ServerSettings.Load(null), port))
        {
        }

        public StubServer(ServerSettings settings)
        {
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            _store = new ResourceStore(settings.PlainIdResources, settings.Collections);
            Port = settings.Port > 0 ? settings.Port : FreePort();
            BaseAddress = new Uri($"http://127.0.0.1:{Port}/");
            _listener.Prefixes.Add(BaseAddress.ToString());
        }

        public int Port { get; }

        public Uri BaseAddress { get; }

        public StubServer Start()
        {
            _listener.Start();
            Task.Run(Listen);
            return this;
        }

        public void Dispose()
        {
            if (_listener.IsListening)
                _listener.Stop();
            _listener.Close();
        }

        private static ServerSettings WithPort(ServerSettings settings, int port)
        {
            settings.Port = port;
            return settings;
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }

                _ = Task.Run(() => Handle(context));
            }
        }

        private async Task Handle(HttpListenerContext context)
        {
            Reply reply;
            try
            {
                reply = await Answer(context.Request).ConfigureAwait(false);
            }
            catch (JsonException e)
            {
                reply = Reply.Of(400, e.Message);
            }
            catch (Exception e)
            {
                reply = Reply.Of(500, e.ToString());
            }

            try
            {
                Write(context.Response, reply);
            }
            catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException)
            {
                // The client went away.
            }
        }

        private async Task<Reply> Answer(HttpListenerRequest request)
        {
            var rawPath = request.RawUrl.Split('?')[0];
            var segments = rawPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToList();
            var path = string.Join("/", segments);
            var url = request.Url.GetLeftPart(UriPartial.Authority) + "/" + path;

            const string discovery = ".well-known/openid-configuration";
            if (path.EndsWith(discovery, StringComparison.OrdinalIgnoreCase))
                return Reply.Of(200, Discovery(url.Substring(0, url.Length - discovery.Length).TrimEnd('/')));
            if (path.EndsWith(discovery + "/jwks", StringComparison.OrdinalIgnoreCase))
                return Reply.Of(200, new JObject { ["keys"] = new JArray() });
            if (path.EndsWith("connect/token", StringComparison.OrdinalIgnoreCase) && request.HttpMethod == "POST")
                return Token(request, await ReadText(request).ConfigureAwait(false));
            if (path.Equals("api/serverTime", StringComparison.OrdinalIgnoreCase))
                return Reply.Of(200, new JObject { ["currentTimeUtc"] = DateTime.UtcNow.ToString("O") });
            if (path.Equals("api/licenses/current/validationState", StringComparison.OrdinalIgnoreCase))
                return request.HttpMethod == "GET" ? Reply.Of(200, new JObject { ["state"] = LicenseInvalid }) : Reply.Of(405);

            if (segments.Count > 0 && _settings.Aliases.TryGetValue(segments[0], out var alias))
                segments = alias.Split('/').Where(s => s.Length > 0).Concat(segments.Skip(1)).ToList();

            var versioned = segments.Count > 1 && segments[0].Equals("api", StringComparison.OrdinalIgnoreCase) && Regex.IsMatch(segments[1], "^v[0-9]+$");
            if (versioned)
                segments.RemoveAt(1);

            var storeRequest = new StoreRequest
            {
                Method = request.HttpMethod,
                Segments = segments,
                Versioned = versioned,
                Query = request.QueryString,
                Url = url
            };

            if (request.ContentType?.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) == true)
            {
                storeRequest.File = await ReadFile(request).ConfigureAwait(false);
            }
            else
            {
                var text = await ReadText(request).ConfigureAwait(false);
                if (!string.IsNullOrWhiteSpace(text))
                    storeRequest.Json = JsonConvert.DeserializeObject<JToken>(text, ReadSettings);
            }

            return _store.Answer(storeRequest);
        }

        private static JObject Discovery(string issuer) =>
            new JObject
            {
                ["issuer"] = issuer,
                ["jwks_uri"] = issuer + "/.well-known/openid-configuration/jwks",
                ["token_endpoint"] = issuer + "/connect/token",
                ["grant_types_supported"] = new JArray("client_credentials"),
                ["token_endpoint_auth_methods_supported"] = new JArray("client_secret_basic", "client_secret_post")
            };

        /// <summary>
        /// The client-credentials grant: any client that names itself gets a new token.
        /// </summary>
        private static Reply Token(HttpListenerRequest request, string body)
        {
            var form = HttpUtility.ParseQueryString(body);
            var clientId = form["client_id"];
            var authorization = request.Headers["Authorization"];
            if (clientId == null && authorization?.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase) == true)
                clientId = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(':')[0];

            if (form["grant_type"] != "client_credentials")
                return Reply.Of(400, new JObject { ["error"] = "unsupported_grant_type" });
            if (string.IsNullOrEmpty(clientId))
                return Reply.Of(401, new JObject { ["error"] = "invalid_client" });

            return Reply.Of(200, new JObject
            {
                ["access_token"] = Guid.NewGuid().ToString("N"),
                ["token_type"] = "Bearer",
                ["expires_in"] = 3600,
                ["scope"] = form["scope"]
            });
        }

        private static async Task<string> ReadText(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
                return await reader.ReadToEndAsync().ConfigureAwait(false);
        }

        private static async Task<StoredFile> ReadFile(HttpListenerRequest request)
        {
            var content = new StreamContent(request.InputStream);
            content.Headers.ContentType = MediaTypeHeaderValue.Parse(request.ContentType);
            var parts = await content.ReadAsMultipartAsync().ConfigureAwait(false);
            var part = parts.Contents.FirstOrDefault(p => p.Headers.ContentDisposition?.FileName != null) ?? parts.Contents.FirstOrDefault();
            if (part == null)
                return new StoredFile { Content = new byte[0], ContentType = "application/octet-stream" };

            return new StoredFile
            {
                Content = await part.ReadAsByteArrayAsync().ConfigureAwait(false),
                FileName = part.Headers.ContentDisposition?.FileName?.Trim('"'),
                ContentType = part.Headers.ContentType?.MediaType ?? "application/octet-stream"
            };
        }

        private static void Write(HttpListenerResponse response, Reply reply)
        {
            response.StatusCode = reply.Status;
            if (reply.Location != null)
                response.RedirectLocation = reply.Location;

            byte[] bytes = null;
            if (reply.File != null)
            {
                bytes = reply.File.Content;
                response.ContentType = reply.File.ContentType ?? "application/octet-stream";
                if (!string.IsNullOrEmpty(reply.File.FileName))
                    response.AddHeader("Content-Disposition", new ContentDispositionHeaderValue("attachment") { FileName = Quoted(reply.File.FileName) }.ToString());
            }
            else if (reply.Json != null)
            {
                bytes = Encoding.UTF8.GetBytes(reply.Json.ToString(Formatting.None));
                response.ContentType = "application/json; charset=utf-8";
            }

            if (bytes != null)
            {
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }

            response.Close();
        }

        private static string Quoted(string fileName) => fileName.Any(c => char.IsWhiteSpace(c) || "()<>@,;:\\\"/[]?={}".IndexOf(c) >= 0) ? "\"" + fileName.Replace("\"", "") + "\"" : fileName;
    }
}
