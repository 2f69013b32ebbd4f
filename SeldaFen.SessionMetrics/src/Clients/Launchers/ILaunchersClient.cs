using System;
using System.Threading.Tasks;
using SeldaFen.SessionMetrics.Launchers;

namespace SeldaFen.SessionMetrics.Clients.Launchers
{
    /// <summary>
    /// Read-only contract for launcher keys, across all environments or for one. LaunchersClient
    /// refuses Guid.Empty for the per-environment call.
    /// </summary>
    public interface ILaunchersClient
    {
        /// <summary>
        ///  Fetches al the launcher keys
        /// </summary>
        Task<LauncherKey[]> GetAllLauncherKeys();


        /// <summary>
        /// Fetches al the launcher keys from a certain environment
        /// </summary>
        /// <param name="environmentId">The environment id to fetch the launcher keys from</param>
        Task<LauncherKey[]> GetLauncherKeysByEnvironment(Guid environmentId);
    }
}
