/*
 * Contract for reading registry data under a key. It reads a string value by path and name, and a
 * duration from an event's stored start and end times, bounded by a minimum UTC timestamp.
 */
namespace Engine.OS.Win32.RegistryReader
{
    using System;

    using Microsoft.Win32;

    public interface IWindowsRegistryReader
    {
        TimeSpan? GetDurationFromEventWithFileSystemStartEndTimes(RegistryKey registryKey, string path, DateTime minimumTimeStampUtc);

        string GetRegistryStringValue(RegistryKey registryKey, string path, string name);
    }
}
