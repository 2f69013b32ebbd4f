using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Serialization;

namespace MideZa.HttpClients
{
    public class MicroServiceClient : IMicroServiceClient
    {
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Exposes the same HttpClient instance that every method of this class sends through.
        /// </summary>
        public HttpClient HttpClient => _httpClient;

        /// <summary>
        /// CreateStringContent and the typed response conversions read this at each call, so
        /// replacing it changes how later requests and responses are serialized.
        /// </summary>
        public ISerializer Serializer { get; set; }

        public MicroServiceClient(HttpClient httpClient, ISerializer serializer)
        {
            _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            Serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
        }

        public async Task<TOut> Get<TOut>(Uri uri, IReadOnlyDictionary<string, object> queryParams = null) where TOut : class
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));

            var uriToCall = uri;
            // Query parameters are appended only when there is at least one; a null or empty
            // dictionary leaves the URI as given.
            if (queryParams != null && queryParams.Count > 0)
                uriToCall = uri.Append(queryParams);

            var response = await _httpClient.GetAsync(uriToCall).ConfigureAwait(false);
            // Get is the only caller that passes true to EnsureStatusCode. Once that call returns,
            // a NotFound status gives null instead of a deserialized body.
            await response.EnsureStatusCode(true).ConfigureAwait(false);
            return response.StatusCode == HttpStatusCode.NotFound ? null : await response.ToItem<TOut>(Serializer).ConfigureAwait(false);
        }

        public async Task<IHttpCreationResponse> Create<TNewItem>(Uri uri, TNewItem item) where TNewItem : class
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            // The item is serialized as a UTF-8 JSON body, and the status is checked before the
            // creation response is built from the reply.
            var response = await _httpClient.PostAsync(uri, CreateStringContent(item)).ConfigureAwait(false);
            await response.EnsureStatusCode().ConfigureAwait(false);
            return await response.ToCreationResponse().ConfigureAwait(false);
        }

        public async Task<IHttpCreationResponse<TResponse>> Create<TNewItem, TResponse>(Uri uri, TNewItem item) where TNewItem : class where TResponse : class
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            var response = await _httpClient.PostAsync(uri, CreateStringContent(item)).ConfigureAwait(false);
            await response.EnsureStatusCode().ConfigureAwait(false);
            // Unlike the single-type overload, this passes the Serializer so the reply can be read
            // as a TResponse alongside the location.
            return await response.ToCreationResponse<TResponse>(Serializer).ConfigureAwait(false);
        }

        public async Task<IHttpCreationResponse> PostFile(Uri uri, byte[] content, string fileName)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            if (content == null)
                throw new ArgumentNullException(nameof(content));
            // A blank file name is rejected because it becomes the file name of the multipart
            // part.
            if (string.IsNullOrWhiteSpace(fileName))
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(fileName));

            var response = await _httpClient.PostAsync(uri, CreateFileContent(content, fileName)).ConfigureAwait(false);
            await response.EnsureStatusCode().ConfigureAwait(false);
            return await response.ToCreationResponse().ConfigureAwait(false);
        }

        public async Task<IHttpCreationResponse<TResponse>> PostFile<TResponse>(Uri uri, byte[] content, string fileName) where TResponse : class
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            if (content == null)
                throw new ArgumentNullException(nameof(content));
            if (string.IsNullOrWhiteSpace(fileName))
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(fileName));

            var response = await _httpClient.PostAsync(uri, CreateFileContent(content, fileName)).ConfigureAwait(false);
            await response.EnsureStatusCode().ConfigureAwait(false);
            return await response.ToCreationResponse<TResponse>(Serializer).ConfigureAwait(false);
        }

        public async Task Update<TNewItem>(Uri uri, TNewItem item) where TNewItem : class
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            var response = await _httpClient.PutAsync(uri, CreateStringContent(item)).ConfigureAwait(false);
            await response.EnsureStatusCode().ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the bytes as the single file part of a multipart form in a PUT and only checks the
        /// response status.
        /// </summary>
        public async Task PutFile(Uri uri, byte[] content, string fileName)
        {
            var response = await _httpClient.PutAsync(uri, CreateFileContent(content, fileName)).ConfigureAwait(false);
            await response.EnsureStatusCode().ConfigureAwait(false);
        }

        public async Task<TResponse> Patch<TRequest, TResponse>(Uri uri, TRequest request) where TResponse : class where TRequest : class
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            // The PATCH request is built by hand from the method name and sent through SendAsync
            // with a JSON body; the reply body is deserialized as TResponse.
            var message = new HttpRequestMessage(new HttpMethod("PATCH"), uri) {Content = CreateStringContent(request)};
            var response = await _httpClient.SendAsync(message).ConfigureAwait(false);
            await response.EnsureStatusCode().ConfigureAwait(false);
            return await response.ToItem<TResponse>(Serializer).ConfigureAwait(false);
        }

        public async Task Delete(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));

            var response = await _httpClient.DeleteAsync(uri).ConfigureAwait(false);
            await response.EnsureStatusCode().ConfigureAwait(false);
        }

        public async Task<int> DeleteMany(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));

            var response = await _httpClient.DeleteAsync(uri).ConfigureAwait(false);
            await response.EnsureStatusCode().ConfigureAwait(false);
            // Sends the same request as Delete, but the response body is then converted to an int
            // by ToInt.
            return await response.ToInt().ConfigureAwait(false);
        }

        public async Task Delete<TSelector>(Uri uri, TSelector selector) where TSelector : class
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            if (selector == null)
                throw new ArgumentNullException(nameof(selector));

            // This is a DELETE carrying a JSON selector body. DeleteAsync takes no content, so the
            // message is built by hand and sent through SendAsync.
            var message = new HttpRequestMessage(HttpMethod.Delete, uri) {Content = CreateStringContent(selector)};
            var response = await _httpClient.SendAsync(message).ConfigureAwait(false);
            await response.EnsureStatusCode().ConfigureAwait(false);
        }

        public async Task<DownloadedFile> DownloadFile(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));

            var response = await _httpClient.GetAsync(uri).ConfigureAwait(false);
            await response.EnsureStatusCode().ConfigureAwait(false);
            // The status is checked before the content is turned into a DownloadedFile.
            return await response.ToDownloadedFile().ConfigureAwait(false);
        }

        /// <summary>
        /// A single multipart part named file carries the raw bytes under the given file name.
        /// </summary>
        private static MultipartFormDataContent CreateFileContent(byte[] content, string fileName) =>
            new MultipartFormDataContent
            {
                {new ByteArrayContent(content), "file", fileName }
            };

        /// <summary>
        /// Produces a UTF-8 body with content type application/json, serialized by whichever
        /// Serializer is set at call time.
        /// </summary>
        private StringContent CreateStringContent<T>(T item) =>
            new StringContent(Serializer.Serialize(item), Encoding.UTF8, "application/json");
    }
}
