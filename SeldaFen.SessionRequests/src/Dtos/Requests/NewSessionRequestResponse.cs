/*
 * Response body carrying the id of the newly created session request.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests
{
    using System;

    public class NewSessionRequestResponse
    {
        public Guid RequestId { get; set; }
    }
}
