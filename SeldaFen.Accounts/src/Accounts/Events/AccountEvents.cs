namespace SeldaFen.Accounts.Accounts.Events
{
    /// <summary>   Values that represent account events. </summary>
    public enum AccountEvents : byte
    {
        /// <summary>
        /// Values start at 1, so the default of 0 names no event.
        /// </summary>
        Unlock = 1,
        Disable = 2,
        Enable = 3
    }
}
