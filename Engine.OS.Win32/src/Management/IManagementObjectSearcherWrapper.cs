/*
 * Disposable wrapper over a WMI searcher whose Get returns the matching management objects.
 */
namespace Engine.OS.Win32.Management
{
    using System;
    using System.Management;

    public interface IManagementObjectSearcherWrapper : IDisposable
    {
        ManagementObjectCollection Get();
    }
}
