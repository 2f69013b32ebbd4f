using SeldaFen.Accounts.Groups;
using System;

namespace SeldaFen.Accounts.Accounts
{
    /// <summary>
    /// Account
    /// </summary>
    public partial class Account
    {
        /// <summary>
        /// Account ID
        /// </summary>
        public Guid AccountId { get; set; }

        /// <summary>
        /// Username, ie. user
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Domain of account
        /// </summary>
        public string DomainId { get; set; }

        /// <summary>
        /// Date and time of account creation
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Date and time of last account request for this account
        /// </summary>
        public DateTime LastRequestDate { get; set; }

        /// <summary>
        /// State of account
        /// </summary>
        public AccountStates State { get; set; }

        /// <summary>
        /// The client ID that is currently reserving this account. If null: account is not reserved or locked
        /// </summary>
        public Guid? OwnerId { get; set; }

        /// <summary>
        /// When the account state was last modified
        /// </summary>
        public DateTime StateLastModified { get; set; }

        /// <summary>
        /// Groups this account is a part of
        /// </summary>
        public Group[] Groups { get; set; }

        /// <summary>
        /// Represents the account as domain\username format or as username@domain format when the domain is the FQDN.
        /// </summary>
        /// <returns></returns>
        public override string ToString() => this.ToFullNameString();
    }
}
