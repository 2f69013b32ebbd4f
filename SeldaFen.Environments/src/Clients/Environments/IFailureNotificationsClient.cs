/*
 * Contract for listing failure notifications, all of them or per environment, and for reading or
 * updating one by id; FailureNotificationsClient implements it.
 */
using SeldaFen.Environments.Environments.FailureNotifications;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Environments
{
    public interface IFailureNotificationsClient
    {
        Task<FailureNotification[]> GetAll();
        Task<FailureNotification[]> GetByEnvironment(Guid environmentId);
        Task<FailureNotification> GetById(Guid failureNotificationId);
        Task Update(Guid failureNotificationId, FailureNotificationUpdate failureNotificationUpdate);
    }
}
