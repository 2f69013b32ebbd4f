/*
 * Input for changing a schedule. Interval and RepeatCount are int here but ushort in Schedule,
 * whose range is 0 to 65535, and there is no ramp-down duration field.
 */
namespace SeldaFen.Environments.Schedules
{
    public class ScheduleUpdate
    {
        public int Interval { get; set; }

        public int NumberOfSessions { get; set; }

        public int RepeatCount { get; set; }
        public bool IsEnabled { get; set; }
        public int WaitBeforeRepeat { get; set; }
        public bool IsWaitBeforeRepeatEnabled { get; set; }
        public bool IsRepeatEnabled { get; set; }
        public ScheduleTypes ScheduleType { get; set; }
        public bool RestartOnComplete { get; set; }
        public int RampUpDurationInMinutes { get; set; }
        public int TestDurationInMinutes { get; set; }
    }
}
