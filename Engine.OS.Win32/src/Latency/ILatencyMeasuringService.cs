/*
 * Contract for a latency sampler that is started, stopped and asked for readings in milliseconds.
 */
namespace Engine.OS.Win32.Latency
{
    using System.Threading.Tasks;

    public interface ILatencyMeasuringService
    {
        Task<long> LatencyInMilliseconds();

        void StartLatencyReporting();

        void StopLatencyReporting();
    }
}
