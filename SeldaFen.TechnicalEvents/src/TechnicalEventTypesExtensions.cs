/*
 * Maps event types to readable titles and falls back to the enum name when a type has no entry.
 */
using System.Collections.Generic;

namespace SeldaFen.TechnicalEvents
{
    public static class TechnicalEventTypesExtensions
    {
        private static readonly Dictionary<TechnicalEventTypes, string> DefaultTitles = new Dictionary<TechnicalEventTypes, string>
        {
            { TechnicalEventTypes.MessageProcessingError, "Message processing error" },
            { TechnicalEventTypes.WorkerWarning, "Worker warning" },
            { TechnicalEventTypes.DatabaseConnectionError, "Database connection error" },
            { TechnicalEventTypes.EmailFailure, "Email failure" },
            { TechnicalEventTypes.EmailRequest, "Email notification" }
        };
        /// <summary>
        /// SessionFailure has no entry, so it yields "SessionFailure"; an undefined value such as
        /// (TechnicalEventTypes)9 yields "9".
        /// </summary>
        public static string GetDefaultTitle(this TechnicalEventTypes type) => DefaultTitles.ContainsKey(type) ? DefaultTitles[type] : type.ToString();
    }
}
