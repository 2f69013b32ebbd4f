/*
 * Names the durable topic exchange for app-test-settings messages; this sealed class can only be
 * reached through its static Instance, as its constructor is private.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Schedules.AppTesting
{
    public sealed class AppTestSettingsExchangeDefinition : IExchangeDefinition
    {

        private AppTestSettingsExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new AppTestSettingsExchangeDefinition();

        public string ExchangeName => "environments.app-test-settings";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }
}
