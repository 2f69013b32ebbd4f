/*
 * Request payload naming an account and a launcher for a connection.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests
{
    using System;

    public class ConnectionRequest
    {
        public Guid AccountId { get; set; }

        public string LauncherName { get; set; }
    }
}
