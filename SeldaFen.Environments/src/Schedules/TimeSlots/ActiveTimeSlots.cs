/*
 * A schedule's time-slot mode and one boolean flag per time slot.
 */
using System;

namespace SeldaFen.Environments.Schedules.TimeSlots
{
    public class ActiveTimeSlots
    {
        public Guid ScheduleId { get; set; }
        public TimeSlotModes Mode { get; set; }
        public bool[] TimeSlots { get; set; }
    }
}
