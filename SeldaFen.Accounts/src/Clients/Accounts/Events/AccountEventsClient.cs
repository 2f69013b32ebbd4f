/*
 * Client for account events that builds relative paths and sends them through the micro service
 * client on the configured host. Listing an account's events and adding one share
 * /api/accounts/{id}/events and differ only by verb, Get versus Create. A single event is fetched
 * from the separate /api/accountEvents root.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Accounts.Accounts.Events;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Accounts.Clients.Accounts.Events
{
    public sealed class AccountEventsClient : IAccountEventsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        /// <summary>   Initialize a new instance of the <see cref="AccountEventsClient"/> class. </summary>
        ///
        /// <param name="microServiceClient">   The micro service client.</param>
        /// <param name="settings">             The settings.</param>
        public AccountEventsClient(IMicroServiceClient microServiceClient, IAccountsClientSettings settings)
        {
            // The host is copied once from settings, so a later settings change is not seen.
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        public Task<AccountEvent[]> GetAccountEventsByAccount(Guid accountId)
        {
            // An empty id throws synchronously, before any request is made.
            if (accountId == Guid.Empty) throw new ArgumentException(nameof(accountId));

            var uri = GetAccountEventsBaseUri(accountId);
            return _microServiceClient.Get<AccountEvent[]>(_baseUrl.Append(uri), null);
        }

        public Task<AccountEvent> GetAccountEventById(Guid accountEventId)
        {
            if (accountEventId == Guid.Empty) throw new ArgumentException(nameof(accountEventId));

            // Single events live under their own root and are not nested under an account.
            var uri = $"/api/accountEvents/{accountEventId}";
            return _microServiceClient.Get<AccountEvent>(_baseUrl.Append(uri), null);
        }

        public Task<IHttpCreationResponse<NewAccountEventResponse>> AddAccountEvent(Guid accountId, NewAccountEvent newAccountEvent)
        {
            // The account id is checked before the event body, so an empty id wins when both are
            // invalid.
            if (accountId == Guid.Empty) throw new ArgumentException(nameof(accountId));
            if (newAccountEvent == null) throw new ArgumentNullException(nameof(newAccountEvent));

            var uri = GetAccountEventsBaseUri(accountId);
            return _microServiceClient.Create<NewAccountEvent, NewAccountEventResponse>(_baseUrl.Append(uri), newAccountEvent);
        }

        /// <summary>
        /// This is shared by the list and add calls. For example, Guid g gives
        /// /api/accounts/g/events.
        /// </summary>
        private static string GetAccountEventsBaseUri(Guid accountId)
        {
            return $"/api/accounts/{accountId}/events";
        }
    }
}
