using System;

namespace SeldaFen.Accounts.Accounts
{
    public sealed partial class Account
    {
        public Guid Id { get; set; }
        public string DomainName { get; set; }
        public Guid? EnvironmentId { get; set; } = null;
        public DateTime? LastModified { get; set; }
        public byte[] RowVersionId { get; set; }
        public Guid? LockOwner { get; set; }
        public byte? LockOwnerUserState { get; set; }
        public DateTime? UserStateLocked { get; set; }
        public string SequenceName { get; set; }
        public string Comment { get; set; }
        public string EnvironmentName { get; set; }

        /// <summary>   Test if this Account is considered equal to another. </summary>
        ///
        /// <param name="obj">  The object to compare to this object.</param>
        ///
        /// <returns>
        /// True if the objects are considered equal, false if they are not.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (obj == null)
                return false;
            if (GetType() != obj.GetType())
                return false;

            return Equals((Account)obj);
        }

        private bool Equals(Account obj)
        {
            return this.Id.Equals(obj.Id);
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        public bool Ignore { get; set; }
 
    }
}
