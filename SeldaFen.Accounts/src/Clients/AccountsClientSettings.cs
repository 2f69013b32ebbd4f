/*
 * Builds the accounts client settings from configuration by passing the base class the key
 * Services:AccountsUrl to read.
 */
using MideZa.Core.MicroServiceClients;
using Microsoft.Extensions.Configuration;

namespace SeldaFen.Accounts.Clients
{
    public class AccountsClientSettings : ClientSettingsBase, IAccountsClientSettings
    {
        public AccountsClientSettings(IConfiguration configuration)
            : base(configuration, "Services:AccountsUrl")
        {

        }
    }
}
