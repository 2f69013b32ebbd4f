namespace SeldaFen.Accounts.Groups.Members
{
    /// <summary>
    /// A member is identified by the account it refers to. It carries no separate member id.
    /// </summary>
    public sealed class GroupMember
    {
        /// <summary>Account identifier</summary>
        public System.Guid AccountId { get; set; }
    }
}
