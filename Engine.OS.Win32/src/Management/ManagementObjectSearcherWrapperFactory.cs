/*
 * Creates a new ManagementObjectSearcherWrapper for each namespace and query pair and keeps no
 * reference to it, so the caller owns each wrapper.
 */
namespace Engine.OS.Win32.Management
{
    public class ManagementObjectSearcherWrapperFactory : IManagementObjectSearcherWrapperFactory
    {
        public IManagementObjectSearcherWrapper Create(string nameSpace, string parsedQuery)
        {
            return new ManagementObjectSearcherWrapper(nameSpace, parsedQuery);
        }
    }
}
