/*
 * Carries a single account count, passed in through the constructor and still settable afterwards.
 */
namespace SeldaFen.Accounts.Accounts.Ownership
{
    public class AccountLockResponse
    {
        public AccountLockResponse(int count)
        {
            Count = count;
        }

        public int Count { get; set; }
    }
}
