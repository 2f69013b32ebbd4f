/*
 * Manages the image files attached to a schedule's app test settings, addressing each image by the
 * schedule id plus a string image id. The listing returns only image ids. The bytes of a single
 * image are fetched separately through GetAppTestImageById, which downloads the file and wraps the
 * result together with the ids it was given. Create and update send raw file bytes and a file name
 * through the client's file methods rather than a serialized body. All paths come from two helpers
 * and are appended to the configured host.
 */
using System;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Schedules.AppTesting;

namespace SeldaFen.Environments.Clients.Schedules.AppTesting
{
    public class AppTestImagesClient : IAppTestImagesClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;
        
        public AppTestImagesClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            
            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
        }
        
        #region Images

        /// <summary>
        /// Returns only the ids, not the images; a caller reads each image through
        /// GetAppTestImageById.
        /// </summary>
        public Task<string[]> GetAppTestImageIdsByAppTestSettings(Guid scheduleId)
        {
            if (scheduleId == Guid.Empty) throw new ArgumentException(nameof(scheduleId));
            
            var getImageIdsByScheduleUrl =  GetImageIdsUri(scheduleId);
            var uri = _baseUrl.Append(getImageIdsByScheduleUrl);

            return _microServiceClient.Get<string[]>(uri);
        }

        public async Task<AppTestImage> GetAppTestImageById(Guid scheduleId, string imageId)
        {
            if (scheduleId == Guid.Empty) throw new ArgumentException(nameof(scheduleId));
            // imageId must be non-blank because it forms the last path segment; a blank value
            // would leave that segment empty.
            if (string.IsNullOrWhiteSpace(imageId)) throw new ArgumentException("Value cannot be null or whitespace.", nameof(imageId));
            
            var getImageUrl =  GetImageUri(scheduleId, imageId);
            var uri = _baseUrl.Append(getImageUrl);
            // ConfigureAwait(false) lets the rest of the method run without returning to the
            // caller's synchronization context; the code after it uses only local values.
            var downloadFileResult = await _microServiceClient.DownloadFile(uri).ConfigureAwait(false);

            // ImageId and ScheduleId are copied from the arguments, not from the response; only
            // the content type, the file name and the bytes come from the download.
            return new AppTestImage()
            {
                ImageId = imageId,
                ScheduleId = scheduleId,
                ContentType = downloadFileResult.ContentType,
                FileName = downloadFileResult.Filename,
                FileBytes = downloadFileResult.Content
            };
        }
        
        public Task<IHttpCreationResponse> CreateAppTestImage(Guid scheduleId, NewAppTestImage newAppTestImage)
        {
            if (scheduleId == Guid.Empty) throw new ArgumentException(nameof(scheduleId));
            if (newAppTestImage == null) throw new ArgumentNullException(nameof(newAppTestImage));
            
            // The image id in the path comes from newAppTestImage.ImageId, so the caller chooses
            // the id when the image is created.
            var createImageUrl =  GetImageUri(scheduleId, newAppTestImage.ImageId);
            var uri = _baseUrl.Append(createImageUrl);

            return _microServiceClient.PostFile(uri, newAppTestImage.FileBytes, newAppTestImage.FileName);
        }
        
        public Task UpdateAppTestImage(Guid scheduleId, string imageId, AppTestImageUpdate appTestImageUpdate)
        {
            if (scheduleId == Guid.Empty) throw new ArgumentException(nameof(scheduleId));
            if (string.IsNullOrWhiteSpace(imageId)) throw new ArgumentException("Value cannot be null or whitespace.", nameof(imageId));
            if (appTestImageUpdate == null) throw new ArgumentNullException(nameof(appTestImageUpdate));

            var updateImageUrl =  GetImageUri(scheduleId, imageId);
            var uri = _baseUrl.Append(updateImageUrl);

            // Replaces the file at the same path that is used to read and delete it, sending the
            // new bytes and the new file name.
            return _microServiceClient.PutFile(uri, appTestImageUpdate.FileBytes, appTestImageUpdate.FileName);
        }
        
        public Task DeleteAppTestImage(Guid scheduleId, string imageId)
        {
            if (scheduleId == Guid.Empty) throw new ArgumentException(nameof(scheduleId));
            if (string.IsNullOrWhiteSpace(imageId)) throw new ArgumentException("Value cannot be null or whitespace.", nameof(imageId));

            var deleteImageUrl =  GetImageUri(scheduleId, imageId);
            var uri = _baseUrl.Append(deleteImageUrl);

            return _microServiceClient.Delete(uri);
        }

        #endregion

        /// <summary>
        /// Interpolation inserts imageId exactly as given, without escaping. For example, schedule
        /// s and image id logo.png give api/schedules/s/appTestSettings/images/logo.png.
        /// </summary>
        private static string GetImageUri(Guid scheduleId, string imageId)
        {
            return $"api/schedules/{scheduleId}/appTestSettings/images/{imageId}";
        }
        
        private static string GetImageIdsUri(Guid scheduleId)
        {
            return $"api/schedules/{scheduleId}/appTestSettings/imageIds";
        }
    }
}
