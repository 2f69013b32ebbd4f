/*
 * Carries a test's timing: test, ramp-up and ramp-down durations in minutes, a session count, a
 * pause before repeating, and a list of ScheduleAction entries. The full constructor copies each
 * argument unchanged, with no range or null checks, and the empty one leaves every number at 0 and
 * the list null.
 */
using System;
using System.Collections.Generic;

namespace SeldaFen.LoadTests.Contract.Environments
{
    public class Schedule
    {
        public Schedule()
        {
        }

        public Schedule(Guid id,
                        int testDurationInMinutes,
                        int rampUpDurationInMinutes,
                        int rampDownDurationInMinutes,
                        int numberOfSessions,
                        int waitBeforeRepeatInSeconds,
                        IReadOnlyList<ScheduleAction> scheduleActions)
        {
            Id = id;
            TestDurationInMinutes = testDurationInMinutes;
            RampUpDurationInMinutes = rampUpDurationInMinutes;
            NumberOfSessions = numberOfSessions;
            WaitBeforeRepeatInSeconds = waitBeforeRepeatInSeconds;
            ScheduleActions = scheduleActions;
            RampDownDurationInMinutes = rampDownDurationInMinutes;
        }

        public Guid Id { get; set; }

        public int TestDurationInMinutes { get; set; }

        public int RampUpDurationInMinutes { get; set; }

        public int RampDownDurationInMinutes { get; set; }

        public int NumberOfSessions { get; set; }

        /// <summary>
        /// This value is in seconds, unlike the minute-based durations above.
        /// </summary>
        public int WaitBeforeRepeatInSeconds { get; set; }

        public IReadOnlyList<ScheduleAction> ScheduleActions { get; set; }
    }
}
