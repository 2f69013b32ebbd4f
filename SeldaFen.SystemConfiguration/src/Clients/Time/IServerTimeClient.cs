/*
 * Fetches the server's current time as a ServerTime value.
 */
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Time;
namespace SeldaFen.SystemConfiguration.Clients.Time
{
    public interface IServerTimeClient
    {
        Task<ServerTime> GetServerTime();
    }
}
