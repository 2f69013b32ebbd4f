/*
 * Defines the durable topic exchange for script-configuration messages; this sealed class has a
 * private constructor, so its static readonly Instance is the only object callers can obtain.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Schedules.ScriptConfigurations
{
    public sealed class ScriptConfigurationExchangeDefinition : IExchangeDefinition
    {

        private ScriptConfigurationExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new ScriptConfigurationExchangeDefinition();

        public string ExchangeName => "environments.script-configurations";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }
}
