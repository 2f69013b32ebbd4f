/*
 * Contract for listing the image ids stored for a report schedule.
 */
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Reports.ReportImages
{
    public interface IReportScheduleImageClient
    {
        Task<string[]> GetImageIds(Guid reportScheduleId);
    }
}
