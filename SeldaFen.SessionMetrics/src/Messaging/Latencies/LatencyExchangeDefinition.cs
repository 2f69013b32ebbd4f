/*
 * One shared definition of the durable topic exchange for latency messages; the private
 * constructor leaves Instance as the only object.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.SessionMetrics.Messaging.Latencies
{
	public class LatencyExchangeDefinition : IExchangeDefinition
	{
		public static readonly IExchangeDefinition Instance = new LatencyExchangeDefinition();

		public string ExchangeName => "session-metrics.latency";
		public ExchangeTypes ExchangeType => ExchangeTypes.Topic;
		public bool IsDurable => true;

		private LatencyExchangeDefinition()
		{
		}
	}
}
