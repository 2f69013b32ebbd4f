/*
 * Describes a durable topic exchange for connection-parameter messages, reached only through the
 * shared static Instance because the private constructor blocks any other construction.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Connectors
{
    public class ConnectionParameterExchangeDefinition : IExchangeDefinition
    {

        private ConnectionParameterExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new ConnectionParameterExchangeDefinition();

        public string ExchangeName => "environments.connection-parameters";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }
}
