/*
 * Asynchronous calls to read and update a schedule's active time slots, which come back as one
 * ActiveTimeSlots value per schedule id.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Environments.Schedules.TimeSlots;

namespace SeldaFen.Environments.Clients.Schedules.TimeSlots
{
    public interface IActiveTimeSlotsClient
    {
        Task<ActiveTimeSlots> GetActiveTimeSlotsBySchedule(Guid scheduleId);

        Task UpdateActiveTimeSlots(Guid scheduleId, ActiveTimeSlotsUpdate activeTimeSlotsUpdate);
    }
}
