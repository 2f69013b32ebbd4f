/*
 * Contract for the start time of the first process with a given name in a session, as a nullable
 * value.
 */
namespace Engine.OS.Win32.Process
{
    using System;

    public interface IProcessReader
    {
        DateTime? GetFirstProcessStartTimeInCurrentSession(string processName, int sessionId);
    }
}
