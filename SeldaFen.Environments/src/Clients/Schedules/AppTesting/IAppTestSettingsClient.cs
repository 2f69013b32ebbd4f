/*
 * Asynchronous calls to read and update a schedule's app test settings, which come back as one
 * settings object per schedule id.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Environments.Schedules.AppTesting;

namespace SeldaFen.Environments.Clients.Schedules.AppTesting
{
    public interface IAppTestSettingsClient
    {
        Task<AppTestSettings> GetAppTestSettingsBySchedule(Guid scheduleId);

        Task UpdateAppTestSettings(Guid scheduleId, AppTestSettingsUpdate appTestSettingsUpdate);
    }
}
