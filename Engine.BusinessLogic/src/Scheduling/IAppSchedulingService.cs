/*
 * Contract for asynchronously running the applications that are scheduled.
 */
using System.Threading.Tasks;

namespace Engine.BusinessLogic.Scheduling
{
    public interface IAppSchedulingService
    {
        Task RunScheduledApplications();
    }
}
