/*
 * Contract for the image files of a report schedule, each addressed by the schedule id and a
 * string image id. It can read one, create or replace one from a file name and raw bytes, or
 * delete one.
 */
using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Reports.ReportImages;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Reports.ReportImages
{
    public interface IReportScheduleImageFileClient
    {
        Task<ReportImage> GetImageById(Guid reportScheduleId, string imageId);
        Task<IHttpCreationResponse> CreateImage(Guid reportScheduleId, string imageId, string fileName, byte[] fileBytes);
        Task UpdateImage(Guid reportScheduleId, string imageId, string fileName, byte[] fileBytes);
        Task DeleteImage(Guid reportScheduleId, string imageId);
    }
}
