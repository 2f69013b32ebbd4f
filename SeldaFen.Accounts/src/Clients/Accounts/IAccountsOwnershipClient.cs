/*
 * Owner-scoped account calls for taking and releasing locks, marking accounts in use and counting
 * locks.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Accounts.Accounts.Ownership;

namespace SeldaFen.Accounts.Clients.Accounts
{
    public interface IAccountsOwnershipClient
    {
        Task<AccountLockResponse> Lock(Guid ownerId, AccountLockRequest accountLockRequest);

        Task Release(Guid ownerId);

        Task<AccountReservationResponse> SetAccountsInUse(Guid ownerId, AccountReservationRequest accountReservationRequest);

        Task<AccountLockResponse> LockedCount(Guid ownerId);
    }
}
