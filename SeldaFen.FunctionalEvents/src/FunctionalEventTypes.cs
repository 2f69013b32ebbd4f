/*
 * Kinds of functional event, stored as a byte with fixed explicit values. The last-event lookups
 * put the member name into the request path, so renaming a member changes the URL. Obsolete
 * members stay defined, so their numbers still convert to a name rather than a bare number.
 */
using System;

namespace SeldaFen.FunctionalEvents
{
    public enum FunctionalEventTypes : byte
    {
        LauncherOffline = 1,
        ConnectionInitializationTimeout = 2,
        LoginFailure = 3,
        SessionFailure = 4,
        ApplicationFailure = 5,
        LauncherCapacityExceeded = 6,
        AccountCapacityExceeded = 7,
        ApplicationThresholdExceeded = 8,
        EmailFailure = 9,
        SessionDiscoveryError = 10,
        ScriptEvent = 11,
        LatencyThresholdExceeded = 12,
        LoginTimeThresholdExceeded = 13,
        [Obsolete("Use EmailRequest")] EmailSent = 14,
        LatencyMeasurementFailed = 15,
        LoginTimeMeasurementFailed = 16,
        EmailRequest = 17,
        AccountDisabled = 18,
        SessionRequestEndedBeforeEngineBecameOnline = 19,
        LicenseSessionLimit = 20,
        TestRunStarted = 21,
        TestRunCancelled = 22,
        TestRunFailed = 23,
        TestRunFinished = 24,
        AppExecutionAbandoned = 25,
        EnginePaused = 26,
        EngineResumed = 27,
    }
}
