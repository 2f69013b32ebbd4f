using System;

namespace MideZa.Core.MicroServiceClients
{
    /// <summary>
    /// The answer to a creation request: where the new resource lives.
    /// </summary>
    public interface IHttpCreationResponse
    {
        Uri Location { get; }
    }

    /// <summary>
    /// The answer to a creation request with the body the service returned.
    /// </summary>
    public interface IHttpCreationResponse<out TResource> : IHttpCreationResponse
    {
        TResource Resource { get; }
    }
}
