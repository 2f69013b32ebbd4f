/*
 * Names the durable topic exchange for schedule messages; the private constructor makes the static
 * Instance the only object of this sealed class.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Schedules
{
    public sealed class ScheduleExchangeDefinition : IExchangeDefinition
    {

        private ScheduleExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new ScheduleExchangeDefinition();

        public string ExchangeName => "environments.schedules";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }
}
