/*
 * Keep-alive message that identifies its session request by RequestId alone.
 */
namespace SeldaFen.SessionRequests.Messaging.Requests
{
    using MideZa.Core.MessageBroker;
    using System;

    public class SessionRequestKeepAliveMessage : MessageBase
    {
        public Guid RequestId { get; set; }
    }
}
