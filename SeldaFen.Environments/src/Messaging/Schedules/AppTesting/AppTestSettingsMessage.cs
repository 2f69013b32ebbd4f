/*
 * Broker message naming the schedule whose app-test settings it concerns.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Schedules.AppTesting
{
    public class AppTestSettingsMessage : MessageBase
    {
        public System.Guid ScheduleId { get; set; }
    }
}
