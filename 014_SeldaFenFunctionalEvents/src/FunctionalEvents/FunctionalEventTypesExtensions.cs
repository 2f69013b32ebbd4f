using System.Collections.Generic;

namespace SeldaFen.FunctionalEvents.FunctionalEvents
{
    public static class FunctionalEventTypesExtensions
    {
        private static readonly Dictionary<FunctionalEventTypes, string> DefaultTitles = new Dictionary<FunctionalEventTypes, string>
        {
            {FunctionalEventTypes.LauncherWentOffline, "Launcher went offline"},
            {FunctionalEventTypes.ConnectionInitializationTimeout, "Connection Initialization Timeout"},
            {FunctionalEventTypes.LoginFailure, "Login failure"},
            {FunctionalEventTypes.SessionFailure, "Session failure"},
            {FunctionalEventTypes.AppExecutionFailure, "Application failure"},
            {FunctionalEventTypes.NoLaunchersFound, "There are currently no launchers available"},
            {FunctionalEventTypes.AccountCapacityExceeded, "Account capacity exceeded"},
            {FunctionalEventTypes.ApplicationThresholdExceeded, "Application threshold exceeded"},
            {FunctionalEventTypes.EmailFailure, "Email failure"},
            {FunctionalEventTypes.EnvironmentInit, "Engine could not determine its environment"},
            {FunctionalEventTypes.UserEvent, "Script event"},
            {FunctionalEventTypes.LatencyThresholdExceeded, "Latency threshold exceeded"},
            {FunctionalEventTypes.LoginTimeThresholdExceeded, "Login time threshold exceeded"},
            {FunctionalEventTypes.EmailSuccess, "Email success"},
            {FunctionalEventTypes.LatencyThresholdReadError, "Error while reading latency"},
            {FunctionalEventTypes.LoginTimeThresholdReadError, "Error while reading login time"},
            {FunctionalEventTypes.EmailNotification, "Email notification"},
            {FunctionalEventTypes.AccountIsDisabled, "Account is disabled"},
            {FunctionalEventTypes.SessionEndedBeforeLauncherOnline, "Session request ended before engine became online"},
            {FunctionalEventTypes.LauncherOfflineLicenseAvailable, "License limit has been reached"},
        };

        public static string GetDefaultTitle(this FunctionalEventTypes type)
        {
            return DefaultTitles.ContainsKey(type) ? DefaultTitles[type] : type.ToString();
        }
    }
}
