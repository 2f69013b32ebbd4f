using System;
using System.Threading.Tasks;
using SeldaFen.SessionMetrics.LoginSteps;

namespace SeldaFen.SessionMetrics.Clients.LoginSteps
{
    /// <summary>
    /// Read-only contract for login step keys, across all environments or for one. LoginStepsClient
    /// refuses Guid.Empty for the per-environment call.
    /// </summary>
    public interface ILoginStepsClient
    {
        /// <summary>
        ///  Fetches al the login step keys
        /// </summary>
        Task<LoginStepKey[]> GetAllLoginStepKeys();


        /// <summary>
        /// Fetches al the login step keys from a certain environment
        /// </summary>
        /// <param name="environmentId">The environment id to fetch the login step keys from</param>
        Task<LoginStepKey[]> GetLoginStepKeysByEnvironment(Guid environmentId);
    }
}
