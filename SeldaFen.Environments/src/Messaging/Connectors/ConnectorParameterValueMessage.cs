/*
 * Broker message carrying the environment id and parameter id of a connector parameter value.
 */
using SeldaFen.Environments.Connectors;
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Connectors
{
    public class ConnectorParameterValueMessage : MessageBase
    {
        public System.Guid EnvironmentId { get; set; }
        public string ParameterId { get; set; }
    }
}
