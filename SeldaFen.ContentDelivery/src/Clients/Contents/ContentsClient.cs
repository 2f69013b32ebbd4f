/*
 * Calls the contents API of the content delivery service to read, create and delete stored
 * contents, report PDFs and app execution screenshots. Every address is built from one base URL
 * fixed in the constructor, and most calls go through the shared microservice client. Reads pass
 * through two private helpers that turn a not-found response into null. Report upload builds a
 * multipart form itself, posts it on the underlying HttpClient and converts the reply with the
 * injected serializer.
 */
using SeldaFen.ContentDelivery.Contents;
using MideZa.Core.Exceptions;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Serialization;
using MideZa.HttpClients;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace SeldaFen.ContentDelivery.Clients.Contents
{
    public class ContentsClient : IContentsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly ISerializer _serializer;
        /// <summary>
        /// Every request URL in this class is appended to this one base address built from the
        /// configured host.
        /// </summary>
        private readonly Uri _baseUrl;

        public ContentsClient(IMicroServiceClient microServiceClient, ISerializer serializer, IContentDeliveryClientSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _baseUrl = settings.Host.Append("/api/contents");
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
        }

        /// <summary>
        /// An empty Guid is rejected before any request is made; a content the service cannot find
        /// yields null rather than an exception.
        /// </summary>
        public async Task<Content> GetContentById(Guid contentId)
        {
            if (contentId == Guid.Empty) throw new ArgumentException(nameof(contentId));

            return await GetContentByUrl(contentId.ToString());
        }

        /// <summary>
        /// Downloads the stored bytes at {contentId}/file; returns null when the download raises
        /// NotFoundException.
        /// </summary>
        public async Task<DownloadedFile> GetContentFileById(Guid contentId)
        {
            if (contentId == Guid.Empty) throw new ArgumentException(nameof(contentId));

            return await DownloadByUrl($"{contentId}/file");
        }

        /// <summary>
        /// Reports are addressed by test run, reports/testrun/{testRunId}.pdf, the same address
        /// CreateReportContent posts to.
        /// </summary>
        public async Task<DownloadedFile> GetReportFileByTestRunId(Guid testRunId)
        {
            if (testRunId == Guid.Empty) throw new ArgumentException(nameof(testRunId));

            return await DownloadByUrl($"reports/testrun/{testRunId}.pdf");
        }

        /// <summary>
        /// The name goes into the path as given, without URL encoding.
        /// </summary>
        public async Task<DownloadedFile> GetScreenshotByAppExecution(Guid appExecutionId, string name)
        {
            if (appExecutionId == Guid.Empty) throw new ArgumentException(nameof(appExecutionId));
            if (string.IsNullOrWhiteSpace(name)) throw new ArgumentException("Value cannot be null or whitespace.", nameof(name));
            
            return await DownloadByUrl($"appexecutions/{appExecutionId}/screenshots/{name}");
        }

        public async Task<IHttpCreationResponse<NewContentResponse>> CreateContent(NewContent newContent)
        {
            if (newContent == null) throw new ArgumentNullException(nameof(newContent));

            return await _microServiceClient.Create<NewContent, NewContentResponse>(_baseUrl, newContent);
        }

        /// <summary>
        /// Posts the stream as a multipart form to reports/testrun/{testRunId}.pdf. Disposing the
        /// form at the end of the using block also disposes the stream content and, with it, the
        /// caller's stream, so the caller cannot reuse that stream afterwards.
        /// </summary>
        public async Task<IHttpCreationResponse<NewContentResponse>> CreateReportContent(Guid testRunId, Stream contentStream, string environmentName, int testRunCounter)
        {
            if (testRunId == Guid.Empty) throw new ArgumentException(nameof(testRunId));
            if (contentStream == null) throw new ArgumentNullException(nameof(contentStream));
            if (string.IsNullOrWhiteSpace(environmentName)) throw new ArgumentException("Value cannot be null or whitespace.", nameof(environmentName));

            HttpContent streamContent = CreateStreamContent(contentStream, environmentName, testRunCounter);

            using (var formData = new MultipartFormDataContent { streamContent })
            {
                // ConfigureAwait(false) lets the continuation run without returning to the
                // caller's synchronization context.
                var response = await _microServiceClient.HttpClient.PostAsync(_baseUrl.Append($"reports/testrun/{testRunId}.pdf"), formData).ConfigureAwait(false);
                // The reply is checked with throwOnConflict set to false and then read as a
                // creation response using the injected serializer.
                await response.EnsureStatusCode(throwOnConflict: false);

                return await response.ToCreationResponse<NewContentResponse>(_serializer);
            }
        }

        /// <summary>
        /// Builds the single form part: field name fileReport, octet-stream content type, and a
        /// file name made of environment and counter, e.g. "staging" and 3 give staging.3.pdf.
        /// </summary>
        private static HttpContent CreateStreamContent(Stream contentStream, string environmentName, int testRunCounter)
        {
            return new StreamContent(contentStream)
            {
                Headers =
                {
                    ContentDisposition = new ContentDispositionHeaderValue("form-data")
                    {
                        Name = "fileReport",
                        FileName = $"{environmentName}.{testRunCounter}.pdf"
                    },
                    ContentType = new MediaTypeHeaderValue("application/octet-stream")
                }
            };
        }

        /// <summary>
        /// Posts the screenshot description as the request body to
        /// appexecutions/{appExecutionId}/screenshots.
        /// </summary>
        public async Task<IHttpCreationResponse<NewContentResponse>> CreateScreenshotByAppExecution(Guid appExecutionId, NewAppExecutionScreenshot newScreenshot)
        {
            if (appExecutionId == Guid.Empty) throw new ArgumentException(nameof(appExecutionId));
            if (newScreenshot == null) throw new ArgumentNullException(nameof(newScreenshot));

            return await _microServiceClient.Create<NewAppExecutionScreenshot, NewContentResponse>(_baseUrl.Append($"appexecutions/{appExecutionId}/screenshots"), newScreenshot);
        }

        public async Task DeleteContent(Guid contentId)
        {
            if (contentId == Guid.Empty) throw new ArgumentException(nameof(contentId));

            await _microServiceClient.Delete(_baseUrl.Append(contentId));
        }

        /// <summary>
        /// Deletes the contents tied to a test run through the testRuns path.
        /// </summary>
        public async Task DeleteByTestRun(Guid testRunId)
        {
            await _microServiceClient.Delete(_baseUrl.Append($"/testRuns/{testRunId}")).ConfigureAwait(false);
        }

        /// <summary>
        /// Filters go to Append as a query dictionary keyed by parameter names. dateLimit and
        /// maxToDelete are always sent, with maxToDelete defaulting to 50000. typesToDelete is
        /// added only when an array is given, so passing null leaves the type filter out of the
        /// request.
        /// </summary>
        public async Task DeleteOldContents(DateTime dateLimit, int maxToDelete = 50000, ContentTypes[] typesToDelete = null)
        {
            var query = new Dictionary<string, object>
            {
                {nameof(dateLimit), dateLimit},
                {nameof(maxToDelete), maxToDelete}
            };

            if (typesToDelete != null)
                query.Add(nameof(typesToDelete), typesToDelete);

            await _microServiceClient.Delete(_baseUrl.Append(query));
        }

        /// <summary>
        /// Only NotFoundException is turned into null; any other failure from the download reaches
        /// the caller.
        /// </summary>
        private async Task<DownloadedFile> DownloadByUrl(string url)
        {
            try
            {
                return await _microServiceClient.DownloadFile(_baseUrl.Append(url));
            }
            catch (NotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// Applies the same not-found-to-null rule as DownloadByUrl, but to deserialized Content
        /// records.
        /// </summary>
        private async Task<Content> GetContentByUrl(string url)
        {
            try
            {
                return await _microServiceClient.Get<Content>(_baseUrl.Append(url));
            }
            catch (NotFoundException)
            {
                return null;
            }
        }
    }
}
