namespace SeldaFen.Accounts.Accounts.Ownership
{
    /// <summary>
    /// Reservation request that carries only the number of accounts wanted.
    /// </summary>
    public class AccountReservationRequest
    {
        /// <summary>
        /// Number of accounts to select
        /// </summary>
        public int Count { get; set; }
    }
}
