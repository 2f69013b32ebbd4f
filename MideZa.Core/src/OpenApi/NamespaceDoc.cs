namespace MideZa.Core.OpenApi
{
    /// <summary>
    /// The OpenAPI helpers of the core library; the service contracts import this namespace.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
