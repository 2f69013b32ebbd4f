/*
 * Input holding an optional ScheduleActionAfterId, which may be null.
 */
using System;

namespace SeldaFen.Environments.Schedules.Actions
{
    public class ScheduleActionUpdate
    {
        public Guid? ScheduleActionAfterId { get; set; }
    }
}
