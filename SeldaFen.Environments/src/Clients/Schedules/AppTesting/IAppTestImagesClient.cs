/*
 * Asynchronous calls to list, read, create, update and delete app test images. Every call is
 * scoped to a schedule by its Guid, and single images are keyed by string ids.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Environments.Schedules.AppTesting;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Environments.Clients.Schedules.AppTesting
{
    public interface IAppTestImagesClient
    {
        Task<string[]> GetAppTestImageIdsByAppTestSettings(Guid scheduleId);

        Task<AppTestImage> GetAppTestImageById(Guid scheduleId, string imageId);

        /// <summary>
        /// Creation returns an HTTP creation response, not the new image itself.
        /// </summary>
        Task<IHttpCreationResponse> CreateAppTestImage(Guid scheduleId, NewAppTestImage newAppTestImage);

        Task UpdateAppTestImage(Guid scheduleId, string imageId, AppTestImageUpdate appTestImageUpdate);

        Task DeleteAppTestImage(Guid scheduleId, string imageId);
    }
}
