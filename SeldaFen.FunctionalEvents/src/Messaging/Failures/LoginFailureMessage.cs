/*
 * Broker message for a login failure: the environment identifier and the message text.
 */
using System;
using MideZa.Core.MessageBroker;

namespace SeldaFen.FunctionalEvents.Messaging.Failures
{
    public class LoginFailureMessage : MessageBase
    {
        public Guid EnvironmentId { get; set; }
        public string Message { get; set; }
    }
}
