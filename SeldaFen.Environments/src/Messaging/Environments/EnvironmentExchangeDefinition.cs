/*
 * Names the durable topic exchange for environment messages; the private constructor leaves the
 * static Instance as the only object of this type.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Environments
{
    public class EnvironmentExchangeDefinition : IExchangeDefinition
    {

        private EnvironmentExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new EnvironmentExchangeDefinition();

        public string ExchangeName => "environments.environments";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }
}
