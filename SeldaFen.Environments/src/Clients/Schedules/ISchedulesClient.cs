/*
 * Contract for listing schedules, filtered by an optional enabled flag plus either a
 * desktop-inclusion switch or explicit schedule types, and for reading or updating one schedule.
 */
using SeldaFen.Environments.Schedules;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Schedules
{
    public interface ISchedulesClient
    {
        Task<Schedule[]> GetAll(bool? isEnabled, bool includeDesktopSchedules = false);
        Task<Schedule[]> GetAll(bool? isEnabled, ScheduleTypes[] types);
        Task<Schedule> GetById(Guid scheduleId);
        Task Update(Guid scheduleId, ScheduleUpdate scheduleUpdate);
    }
}
