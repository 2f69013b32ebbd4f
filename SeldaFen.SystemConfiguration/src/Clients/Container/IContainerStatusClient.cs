using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Container;

namespace SeldaFen.SystemConfiguration.Clients.Container
{
    /// <summary>
    /// Reads all container statuses and writes them back as one array, not one container at a time.
    /// </summary>
    public interface IContainerStatusClient
    {
        /// <summary>
        /// Gets all container statuses
        /// </summary>
        /// <returns>Container statuses</returns>
        Task<ContainerStatus[]> GetAllContainerStatuses();

        /// <summary>
        /// Updates container statuses
        /// </summary>
        Task UpdateContainerStatuses(ContainerStatus[] containerStatuses);
    }
}
