namespace Engine.OS.Win32.EventReader
{
    using System;
    using System.Diagnostics.Eventing.Reader;

    using Engine.OS.Win32.Exceptions;
    using Engine.Resources;

    using Microsoft.Extensions.Logging;

    /// <summary>
    /// Reads the user profile load of a session from the User Profile Service's event log.
    /// </summary>
    public class WindowsEventReader : IWindowsEventReader
    {
        private const string ProfileServiceLogName = "Microsoft-Windows-User Profile Service/Operational";

        /// <summary>
        /// Received user logon notification on session.
        /// </summary>
        public const int ProfileStartEventId = 1;

        /// <summary>
        /// Finished processing user logon notification on session.
        /// </summary>
        public const int ProfileEndEventId = 2;

        private readonly ILogger<WindowsEventReader> _logger;

        public WindowsEventReader(ILogger<WindowsEventReader> logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _logger = logger;
        }

        public TimeSpan? GetProfileDuration(int sessionId)
        {
            var startTime = GetEventUtcTime(ProfileStartEventId, sessionId);
            var endTime = GetEventUtcTime(ProfileEndEventId, sessionId);
            if (startTime == null || endTime == null)
            {
                return null;
            }

            if (startTime > endTime)
            {
                throw new InvalidLoginTimeResultException(TextResources.WindowsEventReader.StartEventLaterThanEndEvent(ProfileStartEventId, ProfileEndEventId));
            }

            return endTime - startTime;
        }

        public DateTime? GetProfileUtcStartTime(int sessionId)
        {
            return GetEventUtcTime(ProfileStartEventId, sessionId);
        }

        /// <summary>
        /// Answers the time of the latest event with this id that the session logged, or null.
        /// </summary>
        protected virtual DateTime? ReadLatestEventUtcTime(int eventId, int sessionId)
        {
            var query = new EventLogQuery(ProfileServiceLogName, PathType.LogName, $"*[System[EventID={eventId}]]")
            {
                ReverseDirection = true
            };

            using (var reader = new EventLogReader(query))
            {
                for (var record = reader.ReadEvent(); record != null; record = reader.ReadEvent())
                {
                    using (record)
                    {
                        if (Convert.ToInt32(record.Properties[0].Value) == sessionId)
                        {
                            return record.TimeCreated?.ToUniversalTime();
                        }
                    }
                }
            }

            return null;
        }

        private DateTime? GetEventUtcTime(int eventId, int sessionId)
        {
            var time = ReadLatestEventUtcTime(eventId, sessionId);
            if (time == null)
            {
                _logger.LogWarning(TextResources.WindowsEventReader.CouldNotFindEvent(eventId));
            }
            else
            {
                _logger.LogTrace(TextResources.WindowsEventReader.LogEventTimeStamp(eventId, time));
            }

            return time;
        }
    }
}
