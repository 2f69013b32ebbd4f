/*
 * Contract that builds a WMI searcher wrapper for a namespace and an already parsed query.
 */
namespace Engine.OS.Win32.Management
{
    public interface IManagementObjectSearcherWrapperFactory
    {
        IManagementObjectSearcherWrapper Create(string nameSpace, string parsedQuery);
    }
}
