using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using MideZa.Core.Exceptions;
using SeldaFen.Applications.ApplicationCredentials;
using SeldaFen.Applications.Clients.ApplicationCredentials;
using SeldaFen.Applications.Clients.Applications;
using SeldaFen.ContentDelivery.Clients.ContentFiles;
using SeldaFen.ContentDelivery.Clients.Contents;
using Xunit;

namespace Tests.Clients
{
    /// <summary>
    /// The answers the clients rest on: a 404 read as null, a 4xx as <see cref="BadRequestException"/>, files
    /// downloaded with their names, and the 409 that the report upload accepts.
    /// </summary>
    [Collection(StandInCollection.Name)]
    public class ClientErrorPathTests
    {
        private readonly StandInFixture _standIn;

        public ClientErrorPathTests(StandInFixture standIn)
        {
            _standIn = standIn;
        }

        [Fact]
        public async Task MissingItemsAndFiles_AreReadAsNull()
        {
            Assert.Null(await _standIn.Get<IApplicationsClient>().GetApplicationById(Guid.NewGuid()));
            Assert.Null(await _standIn.Get<IContentsClient>().GetReportFileByTestRunId(Guid.NewGuid()));
        }

        [Fact]
        public async Task ARefusedRequest_ThrowsBadRequestWithItsStatusCode()
        {
            var credentials = _standIn.Get<IApplicationCredentialsClient>();
            var (environmentId, accountId, applicationId) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
            await credentials.CreateCredentials(environmentId, accountId, applicationId, new NewCredentials { UserName = "u", Password = "p" });

            var refused = await Assert.ThrowsAsync<BadRequestException>(() =>
                credentials.CreateCredentials(environmentId, accountId, applicationId, new NewCredentials { UserName = "u", Password = "p" }));

            Assert.Equal(409, refused.StatusCode);
        }

        [Fact]
        public async Task ContentFile_IsListedAndDownloadedWithItsName()
        {
            var files = _standIn.Get<IContentFilesClient>();
            var bytes = Encoding.UTF8.GetBytes("a;b");
            await files.ReplaceContentFile("scriptcontent/input.csv", bytes);

            var file = await files.GetContentFile("scriptcontent/input.csv");

            Assert.Contains("scriptcontent/input.csv", await files.GetAllContentFileNames());
            Assert.Equal("input.csv", file.Filename);
            Assert.Equal(bytes, file.Content);
        }

        [Fact]
        public async Task ReportUploadedTwice_AcceptsTheConflictAndKeepsTheFirstReport()
        {
            var contents = _standIn.Get<IContentsClient>();
            var testRunId = Guid.NewGuid();
            var first = await contents.CreateReportContent(testRunId, new MemoryStream(new byte[] { 1, 2 }), "Lab", 7);

            var second = await contents.CreateReportContent(testRunId, new MemoryStream(new byte[] { 3 }), "Lab", 8);
            var report = await contents.GetReportFileByTestRunId(testRunId);

            Assert.Equal((first.Location, first.Resource.ContentId), (second.Location, second.Resource.ContentId));
            Assert.Equal("Lab.7.pdf", report.Filename);
            Assert.Equal(new byte[] { 1, 2 }, report.Content);
        }
    }
}
