/*
 * Creation result that carries the resource returned by the create call alongside the Location
 * inherited from the base class; neither may be null.
 */
using System;
using MideZa.Core.MicroServiceClients;

namespace MideZa.HttpClients
{
    public class HttpCreationResponse<TResource> : HttpCreationResponse, IHttpCreationResponse<TResource> where TResource : class
    {
        public TResource Resource { get; }

        public HttpCreationResponse(Uri location, TResource resource) : base(location)
        {
            if (resource == null)
                throw new ArgumentNullException(nameof(resource));

            Resource = resource;
        }
    }
}
