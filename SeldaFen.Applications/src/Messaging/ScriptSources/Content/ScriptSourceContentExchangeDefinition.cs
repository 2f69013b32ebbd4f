/*
 * Single shared definition of the durable fan-out exchange applications.script-source-contents; a
 * fan-out exchange delivers each message to every bound queue, whatever the routing key.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Applications.Messaging.ScriptSources.Content
{
    public class ScriptSourceContentExchangeDefinition : IExchangeDefinition
    {
        private ScriptSourceContentExchangeDefinition()
        {

        }

        public static readonly IExchangeDefinition Instance = new ScriptSourceContentExchangeDefinition();

        public string ExchangeName => "applications.script-source-contents";
        public ExchangeTypes ExchangeType => ExchangeTypes.FanOut;
        public bool IsDurable => true;
    }
}
