namespace Engine.OS.Win32.WMI
{
    public interface IWmiQueryServiceFactory
    {
        IWmiQueryService Create(string wmiNamespace, string wmiQuery);
    }
}
