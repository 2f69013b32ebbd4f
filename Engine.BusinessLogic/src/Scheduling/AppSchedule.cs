/*
 * Plain settings for one schedule: enabled flag, the application ids it covers, repeat and wait
 * counts, restart and screenshot flags, and an optional UTC end.
 */
using System;

namespace Engine.BusinessLogic.Scheduling
{
    public class AppSchedule
    {
        public bool IsEnabled { get; set; }
        public Guid ScheduleId { get; set; }
        public Guid[] ApplicationIds { get; set; }
        public int RepeatCount { get; set; }
        public int WaitAfterBatch { get; set; }
        public bool RestartAfterCompletion { get; set; }
        public bool PostAppStartScreenshots { get; set; }
        public DateTime? EndOfLoadTestUtc { get; set; }
    }
}
