/*
 * Contract that hands back a latency measuring service chosen by the implementation.
 */
namespace Engine.OS.Win32.Latency
{
    using Engine.OS.Win32.WindowsSession;

    public interface ILatencyMeasuringServiceFactory
    {
        ILatencyMeasuringService Create();
    }
}
