/*
 * Account states stored as byte values one to three.
 */
namespace SeldaFen.Accounts.Accounts
{
    public enum AccountStates : byte
    {
        Enabled = 1,
        InUse = 2,
        Disabled = 3
    }
}
