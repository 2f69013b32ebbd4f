/*
 * Contract for updating one action of a schedule, addressed by both the schedule id and the action
 * id.
 */
using SeldaFen.Environments.Schedules.Actions;
using SeldaFen.Environments.Schedules.ScriptScheduling;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Schedules.Actions
{
    public interface IScriptScheduleActionsClient
    {
        Task Update(Guid scheduleId, Guid scheduleActionId, ScheduleActionUpdate scheduleActionUpdate);
    }
}
