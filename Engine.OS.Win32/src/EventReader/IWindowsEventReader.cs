/*
 * Contract for reading a session's profile duration and UTC start time; both results are nullable.
 */
namespace Engine.OS.Win32.EventReader
{
    using System;

    public interface IWindowsEventReader
    {
        TimeSpan? GetProfileDuration(int sessionId);

        DateTime? GetProfileUtcStartTime(int sessionId);
    }
}
