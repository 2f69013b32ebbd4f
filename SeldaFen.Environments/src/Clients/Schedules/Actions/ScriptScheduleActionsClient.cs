/*
 * Sends an update for one action of a schedule by building the action's path nested under that
 * schedule and passing the update body to the shared microservice client.
 */
using System;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Schedules.Actions;


namespace SeldaFen.Environments.Clients.Schedules.Actions
{
    public class ScriptScheduleActionsClient : IScriptScheduleActionsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ScriptScheduleActionsClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            // Both dependencies are checked before either field is assigned, so no instance is
            // ever built without them.
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            
            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        /// <summary>
        /// Both ids are required and checked before the path is built. The update body is forwarded
        /// as given, and it is awaited, so the returned task completes only after the client's
        /// Update completes.
        /// </summary>
        public async Task Update(Guid scheduleId, Guid scheduleActionId, ScheduleActionUpdate scheduleActionUpdate)
        {
            if (scheduleId == Guid.Empty)  throw new ArgumentException(nameof(scheduleId));
            if (scheduleActionId == Guid.Empty) throw new ArgumentException(nameof(scheduleActionId));

            // The action is addressed inside its schedule, so both ids appear in the path:
            // schedule s and action a give api/schedules/s/scheduleActions/a.
            var uri = $"api/schedules/{scheduleId}/scheduleActions/{scheduleActionId}";

            await _microServiceClient.Update(
                _baseUrl.Append(uri),
                scheduleActionUpdate
            );
        }
    }
}
