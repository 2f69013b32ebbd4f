/*
 * Downloads the current system logs as a single file.
 */
using System.Threading.Tasks;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.SystemConfiguration.Clients.Logs
{
    public interface ISystemLogClient
    {
        Task<DownloadedFile> GetCurrentLogs();
    }
}
