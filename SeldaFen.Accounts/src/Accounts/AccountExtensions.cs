using System;

namespace SeldaFen.Accounts.Accounts
{
    public static class AccountExtensions
    {
        /// <summary>
        /// Returns the account represented as domain\username format or as username@domain format when the domain is the FQDN.
        /// </summary>
        /// <returns></returns>
        public static string ToFullNameString(this Account account)
        {
            return account.DomainId.Contains(".")
                ? $"{account.Username}@{account.DomainId}"
                : $"{account.DomainId}\\{account.Username}";
        }
    }
}
