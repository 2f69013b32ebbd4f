/*
 * Client for the owner-scoped lock and reservation endpoints of the accounts API. Every method
 * rejects an empty ownerId, builds a path of the form /api/accounts/{segment}/{ownerId} and hands
 * it, joined onto the configured host, to the micro service client. Lock and Release use the same
 * locked URL, with Patch to take locks and Delete to drop them. SetAccountsInUse patches the
 * in-use URL. The host and client are fixed at construction and never change.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Accounts.Accounts.Ownership;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Accounts.Clients.Accounts
{
    /// <summary>   An accounts ownership client. </summary>
    public class AccountsOwnershipClient : IAccountsOwnershipClient
    {
        #region Fields

        private const string AccountsBaseUri = "/api/accounts";

        private readonly Uri _baseUrl;
        private readonly IMicroServiceClient _microServiceClient;

        #endregion

        #region Constructor

        /// <summary>   Initialize a new instance of the <see cref="AccountsOwnershipClient"/> class. </summary>
        ///
        /// <param name="microServiceClient">   The micro service client.</param>
        /// <param name="settings">             The settings.</param>
        public AccountsOwnershipClient(IMicroServiceClient microServiceClient, IAccountsClientSettings settings)
        {
            // Both dependencies must be non-null. settings.Host is copied once into _baseUrl.
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        #endregion

        #region IAccountsOwnershipClient Members

        /// <inheritdoc />
        public async Task<AccountLockResponse> LockedCount(Guid ownerId)
        {
            // Because this method is async, an empty ownerId faults the returned task instead of
            // throwing at the call. The other methods throw right away.
            if (ownerId == Guid.Empty) throw new ArgumentException(nameof(ownerId));

            var uri = GetLockedCountUri(ownerId);

            return await _microServiceClient.Get<AccountLockResponse>(_baseUrl.Append(uri), null);
        }

        public Task<AccountLockResponse> Lock(Guid ownerId, AccountLockRequest accountLockRequest)
        {
            // The request is checked before the owner, so when both are invalid the caller gets
            // ArgumentNullException.
            if (accountLockRequest == null) throw new ArgumentNullException(nameof(accountLockRequest));
            if (ownerId == Guid.Empty) throw new ArgumentException(nameof(ownerId));

            var uri = GetLockedUri(ownerId);

            // Patch sends the lock request as the body and reads the AccountLockResponse back from
            // the reply.
            return _microServiceClient.Patch<AccountLockRequest, AccountLockResponse>(_baseUrl.Append(uri), accountLockRequest);
        }

        /// <inheritdoc />
        public Task Release(Guid ownerId)
        {
            if (ownerId == Guid.Empty) throw new ArgumentException(nameof(ownerId));

            var uri = GetLockedUri(ownerId);

            // Delete on the same URL that Lock patches ends that owner's locks.
            return _microServiceClient.Delete(_baseUrl.Append(uri));
        }

        public Task<AccountReservationResponse> SetAccountsInUse(Guid ownerId, AccountReservationRequest accountReservationRequest)
        {
            // As in Lock, the null request check runs before the empty-owner check.
            if (accountReservationRequest == null) throw new ArgumentNullException(nameof(accountReservationRequest));
            if (ownerId == Guid.Empty) throw new ArgumentException(nameof(ownerId));

            var uri = GetInUseUri(ownerId);

            return _microServiceClient.Patch<AccountReservationRequest, AccountReservationResponse>(_baseUrl.Append(uri), accountReservationRequest);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// For example, the owner Guid g gives /api/accounts/locked/g.
        /// </summary>
        private static string GetLockedUri(Guid ownerId)
        {
            return $"{AccountsBaseUri}/locked/{ownerId}";
        }

        /// <summary>
        /// This is a separate locked-count segment, so counting does not touch the locked URL used
        /// by Lock and Release.
        /// </summary>
        private static string GetLockedCountUri(Guid ownerId)
        {
            return $"{AccountsBaseUri}/locked-count/{ownerId}";
        }

        /// <summary>
        /// This path is used only by SetAccountsInUse.
        /// </summary>
        private static string GetInUseUri(Guid ownerId)
        {
            return $"{AccountsBaseUri}/in-use/{ownerId}";
        }

        #endregion
    }
}
