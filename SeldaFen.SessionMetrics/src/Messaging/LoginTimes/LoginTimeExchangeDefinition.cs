/*
 * One shared definition of the durable topic exchange for login time messages; the private
 * constructor leaves Instance as the only object there is.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.SessionMetrics.Messaging.LoginTimes
{
	public class LoginTimeExchangeDefinition : IExchangeDefinition
	{
		public static readonly IExchangeDefinition Instance = new LoginTimeExchangeDefinition();

		public string ExchangeName => "session-metrics.login-times";
		public ExchangeTypes ExchangeType => ExchangeTypes.Topic;
		public bool IsDurable => true;

		private LoginTimeExchangeDefinition()
		{
		}
	}
}
