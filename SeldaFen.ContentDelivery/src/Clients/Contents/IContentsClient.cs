/*
 * Contract for the contents API client: lookups by content, test run or app execution, creation of
 * contents, reports and screenshots, and deletions.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using SeldaFen.ContentDelivery.Contents;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.ContentDelivery.Clients.Contents
{
    public interface IContentsClient
    {
        /// <summary>
        /// ContentsClient returns null for a content the service does not find instead of throwing.
        /// </summary>
        Task<Content> GetContentById(Guid contentId);

        Task<DownloadedFile> GetContentFileById(Guid contentId);

        Task<DownloadedFile> GetReportFileByTestRunId(Guid testRunId);

        Task<DownloadedFile> GetScreenshotByAppExecution(Guid appExecutionId, string name);

        Task<IHttpCreationResponse<NewContentResponse>> CreateContent(NewContent newContent);

        Task<IHttpCreationResponse<NewContentResponse>> CreateReportContent(Guid testRunId, Stream contentStream, string environmentName, int testRunCounter);

        Task<IHttpCreationResponse<NewContentResponse>> CreateScreenshotByAppExecution(Guid appExecutionId, NewAppExecutionScreenshot newScreenshot);

        Task DeleteContent(Guid contentId);

        Task DeleteByTestRun(Guid testRunId);

        /// <summary>
        /// maxToDelete defaults to 50000, and a null typesToDelete leaves the type filter out of
        /// the request.
        /// </summary>
        Task DeleteOldContents(DateTime dateLimit, int maxToDelete = 50000, ContentTypes[] typesToDelete = null);
    }
}
