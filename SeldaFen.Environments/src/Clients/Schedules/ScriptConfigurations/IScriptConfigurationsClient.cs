/*
 * Asynchronous CRUD calls for a schedule's script configurations. Listing and creating need only
 * the schedule id, while a single configuration is addressed by schedule, app and script ids
 * together.
 */
using SeldaFen.Environments.Schedules.ScriptConfigurations;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Schedules.ScriptConfigurations
{
    public interface IScriptConfigurationsClient
    {
        Task<ScriptConfiguration[]> GetAllByScheduleId(Guid scheduleId);

        Task Create(Guid scheduleId, NewScriptConfiguration newScriptConfiguration);

        Task<ScriptConfiguration> GetById(Guid scheduleId, Guid appId, Guid scriptId);

        Task Update(Guid scheduleId, Guid appId, Guid scriptId, ScriptConfigurationUpdate scriptConfigurationUpdate);

        Task Delete(Guid scheduleId, Guid appId, Guid scriptId);
    }
}
