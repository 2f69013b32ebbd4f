/*
 * Input for a schedule's time-slot mode and slot flags.
 */
namespace SeldaFen.Environments.Schedules.TimeSlots
{
    public class ActiveTimeSlotsUpdate
    {
        public TimeSlotModes Mode { get; set; }
        public bool[] TimeSlots { get; set; }
    }
}
