/*
 * Maps functional event types to readable default titles. A static table gives text for twenty
 * types. GetDefaultTitle looks the type up in that table and falls back to the enum member's name
 * for any type the table lacks, so it never returns null.
 */
using System.Collections.Generic;

namespace SeldaFen.FunctionalEvents.FunctionalEvents
{
    public static class FunctionalEventTypesExtensions
    {
        /// <summary>
        /// Built once when the class is first used and only read after that. Because the collection
        /// initializer calls Add, a duplicate key here would throw during type initialization, and
        /// every call would then fail.
        /// </summary>
        private static readonly Dictionary<FunctionalEventTypes, string> DefaultTitles = new Dictionary<FunctionalEventTypes, string>
        {
            {FunctionalEventTypes.LauncherOffline, "Launcher went offline"},
            {FunctionalEventTypes.ConnectionInitializationTimeout, "Connection Initialization Timeout"},
            {FunctionalEventTypes.LoginFailure, "Login failure"},
            {FunctionalEventTypes.SessionFailure, "Session failure"},
            {FunctionalEventTypes.ApplicationFailure, "Application failure"},
            {FunctionalEventTypes.LauncherCapacityExceeded, "There are currently no launchers available"},
            {FunctionalEventTypes.AccountCapacityExceeded, "Account capacity exceeded"},
            {FunctionalEventTypes.ApplicationThresholdExceeded, "Application threshold exceeded"},
            {FunctionalEventTypes.EmailFailure, "Email failure"},
            {FunctionalEventTypes.SessionDiscoveryError, "Engine could not determine its environment"},
            {FunctionalEventTypes.ScriptEvent, "Script event"},
            {FunctionalEventTypes.LatencyThresholdExceeded, "Latency threshold exceeded"},
            {FunctionalEventTypes.LoginTimeThresholdExceeded, "Login time threshold exceeded"},
            {FunctionalEventTypes.EmailSent, "Email success"},
            {FunctionalEventTypes.LatencyMeasurementFailed, "Error while reading latency"},
            {FunctionalEventTypes.LoginTimeMeasurementFailed, "Error while reading login time"},
            {FunctionalEventTypes.EmailRequest, "Email notification"},
            {FunctionalEventTypes.AccountDisabled, "Account is disabled"},
            {FunctionalEventTypes.SessionRequestEndedBeforeEngineBecameOnline, "Session request ended before engine became online"},
            {FunctionalEventTypes.LicenseSessionLimit, "License limit has been reached"},
        };

        public static string GetDefaultTitle(this FunctionalEventTypes type)
        {
            // For example, LatencyThresholdExceeded gives "Latency threshold exceeded". A type
            // absent from the table gives its member name, and a value that is not a defined
            // member gives its number as text, as Enum.ToString does.
            return DefaultTitles.ContainsKey(type) ? DefaultTitles[type] : type.ToString();
        }
    }
}
