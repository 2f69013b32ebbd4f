/*
 * Broker message about an application, adding its id, name and type to the MessageBase fields.
 */
using System;
using SeldaFen.Applications.Applications;
using MideZa.Core.MessageBroker;

namespace SeldaFen.Applications.Messaging.Applications
{
    public class ApplicationMessage : MessageBase
    {
        public Guid ApplicationId { get; set; }
        public string Name { get; set; }
        public ApplicationTypes ApplicationType { get; set; }
    }
}
