/*
 * Formats an account for display as its id followed by a readable login name in parentheses.
 */
using SeldaFen.Accounts.Accounts;

namespace Engine.BusinessLogic.Extensions
{
    public static class AccountExtensions
    {
        public static string GetFriendlyName(this Account account)
        {
            string friendlyName = account.DomainId.Contains(".") ? account.Username + "@" + account.DomainId : account.DomainId + "\\" + account.Username;
            return $"{account.AccountId} ({friendlyName})";
        }
    }
}
