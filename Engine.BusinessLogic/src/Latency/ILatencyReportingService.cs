/*
 * Contract for starting and stopping latency reporting asynchronously.
 */
using System.Threading.Tasks;

namespace Engine.BusinessLogic.Latency
{
    public interface ILatencyReportingService
    {
        Task RunLatencyReporting();

        Task StopLatencyReporting();
    }
}
