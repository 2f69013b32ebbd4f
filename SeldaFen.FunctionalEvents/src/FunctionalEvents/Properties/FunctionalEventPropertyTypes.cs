/*
 * Property kinds for functional events, declared as bit flags.
 */
using System;

namespace SeldaFen.FunctionalEvents.FunctionalEvents.Properties
{
    [Flags]
    public enum FunctionalEventPropertyTypes : ushort
    {
        Message = 1,
        Category = 2,
        MoreInfo = 4,
        EnvironmentId = 8,
        FunctionalEventType = 16,
        SolutionUrl = 32,
        ThresholdId = 64,
        LauncherName = 128,
        ApplicationName = 256,
        LatencyThreshold = 512,
        AzureStatus = 1024,
        LoginTimeThreshold = 2048,
        CustomProperty = 4096,
        MeasurementId = 8192,
        /// <summary>
        /// Each value is a distinct power of two, so kinds combine with OR; for example, Message |
        /// Category is 3. The highest, 16384, fits in ushort.
        /// </summary>
        NameValuePairs = 16384,
    }
}
