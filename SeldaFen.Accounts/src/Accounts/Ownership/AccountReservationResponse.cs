/*
 * Holds the accounts handed back for a reservation, as one array.
 */
namespace SeldaFen.Accounts.Accounts.Ownership
{
    public class AccountReservationResponse
    {
        /// <summary>
        /// Accounts
        /// </summary>
        public Account[] Accounts { get; set; }
    }
}
