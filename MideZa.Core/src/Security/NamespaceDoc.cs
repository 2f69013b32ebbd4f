namespace MideZa.Core.Security
{
    /// <summary>
    /// The security helpers of the core library; the service contracts import this namespace.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
