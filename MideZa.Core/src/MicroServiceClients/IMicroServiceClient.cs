using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace MideZa.Core.MicroServiceClients
{
    /// <summary>
    /// A client for the REST routes of a micro service.
    /// </summary>
    public interface IMicroServiceClient
    {
        /// <summary>
        /// The underlying http client.
        /// </summary>
        HttpClient HttpClient { get; }

        /// <summary>
        /// Gets an item, or null when the route answers 404.
        /// </summary>
        Task<TOut> Get<TOut>(Uri requestUrl, IReadOnlyDictionary<string, object> queryParams = null) where TOut : class;

        Task<IHttpCreationResponse> Create<TNewItem>(Uri uri, TNewItem item) where TNewItem : class;

        Task<IHttpCreationResponse<TResponse>> Create<TNewItem, TResponse>(Uri uri, TNewItem item) where TNewItem : class where TResponse : class;

        Task<IHttpCreationResponse> PostFile(Uri uri, byte[] content, string fileName);

        Task<IHttpCreationResponse<TResponse>> PostFile<TResponse>(Uri uri, byte[] content, string fileName) where TResponse : class;

        Task Update<TNewItem>(Uri uri, TNewItem item) where TNewItem : class;

        Task PutFile(Uri uri, byte[] content, string fileName);

        Task<TResponse> Patch<TRequest, TResponse>(Uri uri, TRequest request) where TResponse : class where TRequest : class;

        Task Delete(Uri uri);

        Task Delete<TSelector>(Uri uri, TSelector selector) where TSelector : class;

        Task<int> DeleteMany(Uri uri);

        Task<DownloadedFile> DownloadFile(Uri uri);
    }
}
