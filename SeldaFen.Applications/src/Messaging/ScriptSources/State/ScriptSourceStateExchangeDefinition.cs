/*
 * Single shared definition of the durable fan-out exchange applications.script-source-state; only
 * Instance exists because the constructor is private.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Applications.Messaging.ScriptSources.State
{
    public class ScriptSourceStateExchangeDefinition : IExchangeDefinition
    {
        private ScriptSourceStateExchangeDefinition()
        {

        }

        public static readonly IExchangeDefinition Instance = new ScriptSourceStateExchangeDefinition();

        public string ExchangeName => "applications.script-source-state";
        public ExchangeTypes ExchangeType => ExchangeTypes.FanOut;
        public bool IsDurable => true;
    }
}
