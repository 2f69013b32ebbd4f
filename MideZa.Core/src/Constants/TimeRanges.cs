namespace MideZa.Core.Constants.Time
{
    /// <summary>
    /// A time range up to now; its names go into url paths.
    /// </summary>
    public enum TimeRanges : byte
    {
        Last15Minutes = 1,
        Last30Minutes = 2,
        LastHour = 3
    }
}
