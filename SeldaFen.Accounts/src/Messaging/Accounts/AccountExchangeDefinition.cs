/*
 * Describes the durable topic exchange named accounts.accounts, exposed as one shared Instance
 * because the private constructor stops any other instance.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Accounts.Messaging.Accounts
{
    public class AccountExchangeDefinition : IExchangeDefinition
    {
        private AccountExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new AccountExchangeDefinition();

        public string ExchangeName => @"accounts.accounts";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }
}
