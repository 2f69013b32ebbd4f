/*
 * Describes the durable topic exchange named accounts.account-states; the private constructor
 * leaves the static Instance as the only object.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Accounts.Messaging.Accounts
{
    public class AccountStateExchangeDefinition : IExchangeDefinition
    {
        private AccountStateExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new AccountStateExchangeDefinition();

        public string ExchangeName => @"accounts.account-states";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }
}
