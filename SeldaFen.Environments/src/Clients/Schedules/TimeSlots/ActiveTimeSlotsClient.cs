/*
 * Reads and replaces the active time slots of a schedule through the shared microservice client.
 * Both operations use the single path from GetActiveTimeSlotsUri, appended to the configured host.
 */
using System;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Schedules.TimeSlots;

namespace SeldaFen.Environments.Clients.Schedules.TimeSlots
{
    public class ActiveTimeSlotsClient : IActiveTimeSlotsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;
        
        public ActiveTimeSlotsClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }
        
        /// <summary>
        /// A schedule has one active-time-slots object, so only the schedule id is needed. Null is
        /// passed as the query parameters, so no query entries go with the request.
        /// </summary>
        public async Task<SeldaFen.Environments.Schedules.TimeSlots.ActiveTimeSlots> GetActiveTimeSlotsBySchedule(Guid scheduleId)
        {
            if (scheduleId == Guid.Empty)  throw new ArgumentException(nameof(scheduleId));
            
            var uri = GetActiveTimeSlotsUri(scheduleId);
            
            return await _microServiceClient.Get<SeldaFen.Environments.Schedules.TimeSlots.ActiveTimeSlots>(
                _baseUrl.Append(uri), 
                null
            );
        }
        
        /// <summary>
        /// The update body is required and is sent whole to the same path the read uses; it is
        /// awaited so that the client's failures surface through this task.
        /// </summary>
        public async Task UpdateActiveTimeSlots(Guid scheduleId, ActiveTimeSlotsUpdate activeTimeSlotsUpdate)
        {
            if (scheduleId == Guid.Empty)  throw new ArgumentException(nameof(scheduleId));
            if (activeTimeSlotsUpdate == null) throw new ArgumentNullException(nameof(activeTimeSlotsUpdate));

            var uri = GetActiveTimeSlotsUri(scheduleId);

            await _microServiceClient.Update(
                _baseUrl.Append(uri), 
                activeTimeSlotsUpdate
            );
        }
        
        /// <summary>
        /// For example, schedule s gives api/schedules/s/activeTimeSlots.
        /// </summary>
        private static string GetActiveTimeSlotsUri(Guid scheduleId)
        {
            return $"api/schedules/{scheduleId}/activeTimeSlots";
        }
    }
}
