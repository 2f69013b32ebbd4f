/*
 * Contract for asynchronously reporting login times for the session with the given Guid.
 */
using System;
using System.Threading.Tasks;

namespace Engine.BusinessLogic.LoginTimes
{
    public interface ILoginTimesReporter
    {
        Task ReportLoginTimes(Guid sessionId);
    }
}
