/*
 * Broker message mirroring a schedule's settings: timing, session count, repeat and wait options,
 * restart flag, ramp-up and test durations, and a free-text comment. Unlike Schedule, it carries
 * Comment but no ramp-down duration.
 */
using SeldaFen.Environments.Schedules;
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Schedules
{
    public class ScheduleMessage : MessageBase
    {
        public System.Guid ScheduleId { get; set; }
        public System.Guid EnvironmentId { get; set; }
        /// <summary>
        /// As a ushort this tops out at 65535 minutes.
        /// </summary>
        public ushort IntervalInMinutes { get; set; }
        public int NumberOfSessions { get; set; }
        public ushort RepeatCount { get; set; }
        public bool IsEnabled { get; set; }
        public ScheduleTypes ScheduleType { get; set; }
        public int WaitBeforeRepeat { get; set; }
        public bool IsWaitBeforeRepeatEnabled { get; set; }
        public bool IsRepeatEnabled { get; set; }
        public bool RestartOnComplete { get; set; }
        public int RampUpDurationInMinutes { get; set; }
        public int TestDurationInMinutes { get; set; }
        public string Comment { get; set; }
    }
}
