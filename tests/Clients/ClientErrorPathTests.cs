using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using SeldaFen.ContentDelivery.Clients.ContentFiles;
using SeldaFen.ContentDelivery.Clients.Contents;
using Xunit;

namespace Tests.Clients
{
    /// <summary>
    /// The answers the clients rest on: files downloaded with their names, and the 409 that the report upload accepts.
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
            var first = await contents.CreateReportContent(testRunId, new MemoryStream(new byte[] { 1, 2 }), "Lab A", 7);

            var second = await contents.CreateReportContent(testRunId, new MemoryStream(new byte[] { 3 }), "Lab A", 8);
            var report = await contents.GetReportFileByTestRunId(testRunId);

            Assert.Equal((first.Location, first.Resource.ContentId), (second.Location, second.Resource.ContentId));
            // A name with a space is sent quoted, and comes back without its quotes.
            Assert.Equal("Lab A.7.pdf", report.Filename);
            Assert.Equal(new byte[] { 1, 2 }, report.Content);
        }
    }
}
