/*
 * Describes the durable topic exchange named accounts.account-groups; the private constructor
 * leaves the static Instance as the only object.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Accounts.Messaging.Accounts
{
    public class AccountGroupExchangeDefinition : IExchangeDefinition
    {
        private AccountGroupExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new AccountGroupExchangeDefinition();

        public string ExchangeName => @"accounts.account-groups";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }
}
