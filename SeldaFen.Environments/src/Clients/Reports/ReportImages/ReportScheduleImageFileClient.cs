/*
 * Moves the binary files of report schedule images to and from the service. Every method validates
 * the schedule id and image id, and uploads also need a file name and a non-null byte array. All
 * four methods address the same single-image path. Downloads are turned into a ReportImage that
 * combines the file data returned by the client with the ids the caller passed in.
 */
using SeldaFen.Environments.Reports.ReportImages;

using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Reports.ReportImages
{
    public class ReportScheduleImageFileClient : IReportScheduleImageFileClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ReportScheduleImageFileClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
        }

        /// <summary>
        /// The only async method here, because it must wait for the download to build its result;
        /// the other methods return the client's task directly.
        /// </summary>
        public async Task<ReportImage> GetImageById(Guid reportScheduleId, string imageId)
        {
            if (reportScheduleId == Guid.Empty)
            {
                throw new ArgumentException(nameof(reportScheduleId));
            }

            if (string.IsNullOrWhiteSpace(imageId))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(imageId));
            }

            var url = GetSingleImageUri(reportScheduleId, imageId);
            var uri = _baseUrl.Append(url);

            // The downloaded file supplies content type, file name and bytes. The two ids are
            // copied from the arguments, not read from the response.
            var downloadedFile = await _microServiceClient.DownloadFile(uri);

            var reportImage = new ReportImage
            {
                ImageId = imageId,
                ContentType = downloadedFile.ContentType,
                FileName = downloadedFile.Filename,
                ReportScheduleId = reportScheduleId,
                FileBytes = downloadedFile.Content
            };

            return reportImage;
        }

        public Task<IHttpCreationResponse> CreateImage(Guid reportScheduleId, string imageId, string fileName, byte[] fileBytes)
        {
            if (reportScheduleId == Guid.Empty)
            {
                throw new ArgumentException(nameof(reportScheduleId));
            }

            // Image ids are chosen by the caller: CreateImage names the image in the path itself
            // rather than receiving an id from the service.
            if (string.IsNullOrWhiteSpace(imageId))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(imageId));
            }

            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(fileName));
            }

            // An empty byte array passes this check; only null is refused.
            if (fileBytes == null)
            {
                throw new ArgumentNullException(nameof(fileBytes));
            }

            var url = GetSingleImageUri(reportScheduleId, imageId);
            var uri = _baseUrl.Append(url);

            // The file name is passed to PostFile separately from imageId, which appears only in
            // the path.
            return _microServiceClient.PostFile(uri, fileBytes, fileName);
        }

        public Task UpdateImage(Guid reportScheduleId, string imageId, string fileName, byte[] fileBytes)
        {
            if (reportScheduleId == Guid.Empty)
            {
                throw new ArgumentException(nameof(reportScheduleId));
            }

            if (string.IsNullOrWhiteSpace(imageId))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(imageId));
            }

            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(fileName));
            }

            if (fileBytes == null)
            {
                throw new ArgumentNullException(nameof(fileBytes));
            }

            var url = GetSingleImageUri(reportScheduleId, imageId);
            var uri = _baseUrl.Append(url);

            // Same checks and path as CreateImage; only the client call differs, PutFile instead
            // of PostFile.
            return _microServiceClient.PutFile(uri, fileBytes, fileName);
        }

        /// <summary>
        /// Needs only the two ids, because nothing is uploaded.
        /// </summary>
        public Task DeleteImage(Guid reportScheduleId, string imageId)
        {
            if (reportScheduleId == Guid.Empty)
            {
                throw new ArgumentException(nameof(reportScheduleId));
            }

            if (string.IsNullOrWhiteSpace(imageId))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(imageId));
            }

            var url = GetSingleImageUri(reportScheduleId, imageId);
            var uri = _baseUrl.Append(url);

            return _microServiceClient.Delete(uri);
        }

        /// <summary>
        /// Collection path for a schedule's images, used only to build the single-image path below.
        /// </summary>
        private static string GetImagesUri(Guid reportScheduleId)
        {
            return $"api/reportSchedules/{reportScheduleId}/images";
        }

        /// <summary>
        /// Appends the image id as given, e.g. schedule g and image chart1.png give
        /// api/reportSchedules/g/images/chart1.png.
        /// </summary>
        private static string GetSingleImageUri(Guid reportScheduleId, string imageId)
        {
            return GetImagesUri(reportScheduleId) + $"/{imageId}";
        }
    }
}
