/*
 * Calls the schedules endpoints of the environments service through the injected micro-service
 * client. Each method builds a path under "/api/schedules" with the private helpers, appends it to
 * the host read from settings, and returns the client's task. Ids and the types array are checked
 * before any request. List calls pass their filters as an arguments dictionary, and
 * single-schedule calls target "/api/schedules/{id}".
 */
namespace SeldaFen.Environments.Clients.Schedules
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using SeldaFen.Environments.Schedules;
    using MideZa.Core.Extensions.Uris;
    using MideZa.Core.MicroServiceClients;

    public class SchedulesClient : ISchedulesClient
    {
        /// <summary>
        /// Host read once from settings in the constructor; every request path is appended to it.
        /// </summary>
        private readonly Uri _baseUrl;
        private readonly IMicroServiceClient _microServiceClient;

        /// <summary>
        /// Both dependencies are required, and a null throws before any field is set.
        /// </summary>
        public SchedulesClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (microServiceClient == null)
            {
                throw new ArgumentNullException(nameof(microServiceClient));
            }

            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        /// <summary>
        /// This list call always filters by type. It sends all four types when desktop schedules
        /// are included, and otherwise only ConcurrentSessions, Interval and Load.
        /// </summary>
        [Obsolete("Please use getAll that accepts ScheduleTypes[] as a parameter instead.")]
        public Task<Schedule[]> GetAll(bool? isEnabled, bool includeDesktopSchedules = false)
        {
            var types = new[]
            {
                ScheduleTypes.ConcurrentSessions,
                ScheduleTypes.Desktop,
                ScheduleTypes.Interval,
                ScheduleTypes.Load
            };

            // The default false replaces the list, so GetAll(true) sends ConcurrentSessions,
            // Interval and Load with isEnabled true.
            if (includeDesktopSchedules == false)
            {
                types = new[]
                {
                    ScheduleTypes.ConcurrentSessions,
                    ScheduleTypes.Interval,
                    ScheduleTypes.Load
                };
            }

            var arguments = new Dictionary<string, object>
            {
                { "types", types }
            };

            // A null isEnabled leaves the key out, so no enabled filter is sent.
            if (isEnabled != null)
            {
                arguments.Add("isEnabled", isEnabled);
            }

            var baseUrl = GetBaseUrl();

            return _microServiceClient.Get<Schedule[]>(_baseUrl.Append(baseUrl), arguments);
        }

        public Task<Schedule[]> GetAll(bool? isEnabled, ScheduleTypes[] types)
        {
            // The types array is required, but an empty array still passes through as the filter.
            if (types == null)
            {
                throw new ArgumentNullException(nameof(types));
            }

            var arguments = new Dictionary<string, object>
            {
                { "types", types }
            };

            if (isEnabled != null)
            {
                arguments.Add("isEnabled", isEnabled);
            }

            var baseUrl = GetBaseUrl();

            return _microServiceClient.Get<Schedule[]>(_baseUrl.Append(baseUrl), arguments);
        }

        public async Task<Schedule> GetById(Guid scheduleId)
        {
            // An empty Guid is rejected before any request is made.
            if (scheduleId == Guid.Empty)
            {
                throw new ArgumentException(nameof(scheduleId));
            }

            var baseUrl = GetByIdUrl(scheduleId);

            // No arguments are sent, because the id in the path selects the schedule.
            return await _microServiceClient.Get<Schedule>(_baseUrl.Append(baseUrl), null);
        }

        /// <summary>
        /// Sends the update to the same per-id path that GetById reads.
        /// </summary>
        public async Task Update(Guid scheduleId, ScheduleUpdate scheduleUpdate)
        {
            if (scheduleId == Guid.Empty)
            {
                throw new ArgumentException(nameof(scheduleId));
            }

            var baseUrl = GetByIdUrl(scheduleId);

            await _microServiceClient.Update(_baseUrl.Append(baseUrl), scheduleUpdate);
        }

        private static string GetBaseUrl()
        {
            return "/api/schedules";
        }

        /// <summary>
        /// Gives "/api/schedules/{scheduleId}", using the Guid's default string form.
        /// </summary>
        private static string GetByIdUrl(Guid scheduleId)
        {
            return $"{GetBaseUrl()}/{scheduleId}";
        }
    }
}
