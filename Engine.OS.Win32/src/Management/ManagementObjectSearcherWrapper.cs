/*
 * Wraps a System.Management ManagementObjectSearcher built from a namespace and a query, so
 * callers can work through IManagementObjectSearcherWrapper. Get runs the query on the wrapped
 * searcher, and Dispose releases the searcher.
 */
using System;
using System.Management;

namespace Engine.OS.Win32.Management
{
    public class ManagementObjectSearcherWrapper : IManagementObjectSearcherWrapper, IDisposable
    {
        public ManagementObjectSearcher ManagementObjectSearcher { get; }
        public ManagementObjectSearcherWrapper(string nameSpace, string parsedQuery)
        {
            ManagementObjectSearcher = new ManagementObjectSearcher(nameSpace, parsedQuery);
        }

        public ManagementObjectCollection Get()
        {
            return ManagementObjectSearcher.Get();
        }

        public void Dispose()
        {
            ManagementObjectSearcher?.Dispose();
        }
    }
}
