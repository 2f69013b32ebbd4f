/*
 * Lists, replaces and downloads content files on the content delivery service through a shared
 * microservice client. The constructor builds two base addresses from the configured host once.
 * One is the file API, used for listing and replacing. The other is a separate address under which
 * files are downloaded. Each method makes a single call and hands its result, or any exception,
 * straight back to the caller.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.ContentDelivery.Clients.ContentFiles
{
    public class ContentFilesClient : IContentFilesClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;
        private readonly Uri _contentFilesBaseUrl;

        public ContentFilesClient(IMicroServiceClient microServiceClient, IContentDeliveryClientSettings settings)
        {
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _contentFilesBaseUrl = settings.Host.Append("content");
            _baseUrl = settings.Host.Append("/api/contentFiles");
            _microServiceClient = microServiceClient;
        }

        public async Task<string[]> GetAllContentFileNames()
        {
            return await _microServiceClient.Get<string[]>(requestUrl: _baseUrl);
        }

        public async Task ReplaceContentFile(string fileName, byte[] content)
        {
            if (string.IsNullOrWhiteSpace(fileName)) throw new ArgumentException("Value cannot be null or whitespace.", nameof(fileName));
            if (content == null) throw new ArgumentNullException(nameof(content));

            // The URL carries the whole encoded name while only the last segment is sent as the
            // uploaded file name, e.g. "docs/a b.txt" gives "docs%2fa+b.txt" in the URL and "a
            // b.txt" as the file name.
            string filenameWithoutDirectories = Path.GetFileName(fileName);
            await _microServiceClient.PutFile(_baseUrl.Append(HttpUtility.UrlEncode(fileName)), content, filenameWithoutDirectories);
        }

        public async Task<DownloadedFile> GetContentFile(string path)
        {
            // Unlike ReplaceContentFile, the path is appended as given, without URL encoding, and
            // under the download address rather than the file API.
            return await _microServiceClient.DownloadFile(_contentFilesBaseUrl.Append(path));
        }
    }
}
