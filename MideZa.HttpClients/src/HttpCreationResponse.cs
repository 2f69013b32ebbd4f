/*
 * Result of a create request that holds only the location of the new resource; a null location is
 * rejected at construction.
 */
using System;
using MideZa.Core.MicroServiceClients;

namespace MideZa.HttpClients
{
    public class HttpCreationResponse : IHttpCreationResponse
    {
        public Uri Location { get; }

        public HttpCreationResponse(Uri location)
        {
            if (location == null)
                throw new ArgumentNullException(nameof(location));

            Location = location;
        }
    }
}
