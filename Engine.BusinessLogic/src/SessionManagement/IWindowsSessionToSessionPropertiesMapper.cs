/*
 * Contract for converting a Windows session into an array of session properties.
 */
using Engine.OS.Win32.WindowsSession;
using SeldaFen.SessionRequests.Dtos.Requests.EngineSessions;

namespace Engine.BusinessLogic.SessionManagement
{
    public interface IWindowsSessionToSessionPropertiesMapper
    {
        SessionProperty[] Map(IWindowsSession windowsSession);
    }
}
