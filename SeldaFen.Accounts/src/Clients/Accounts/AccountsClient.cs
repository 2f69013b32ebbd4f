/*
 * Typed client for the accounts HTTP API that turns each call into one request through the
 * injected IMicroServiceClient. Each method checks its arguments, builds a relative path and joins
 * it onto the host taken from the settings via Append. It then returns the micro service client's
 * task for the matching verb: Get, Create, Delete or Update. The only state is the host and the
 * client, both fixed in the constructor. Unpaged and per-account calls use the v1 path, while the
 * paged and filtered list calls use the v2 path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SeldaFen.Accounts.Accounts;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;

namespace SeldaFen.Accounts.Clients.Accounts
{
    public sealed class AccountsClient : IAccountsClient
    {
        #region Fields

        /// <summary>
        /// The v1 base serves the plain list, create and per-id calls, and GetAccountUri builds on
        /// it.
        /// </summary>
        private const string AccountsBaseUri = "/api/accounts";
        /// <summary>
        /// Only the two paged GetAllAccounts overloads use this base.
        /// </summary>
        private const string AccountsV2BaseUri = "/api/v2/accounts";

        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        #endregion

        #region Constructor

        /// <summary>   Initialize a new instance of the <see cref="AccountsClient"/> class. </summary>
        ///
        /// <param name="microServiceClient">   The micro service client.</param>
        /// <param name="settings">             The settings.</param>
        public AccountsClient(IMicroServiceClient microServiceClient, IAccountsClientSettings settings)
        {
            // Both dependencies are required. The host is read once below, so a later change to
            // settings.Host is not seen by this client.
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        #endregion

        #region IAccountsClient Members

        public Task<Account[]> GetAllAccounts()
        {
            // No query dictionary is passed, so the server gets no paging, sorting or filter
            // values.
            return _microServiceClient.Get<Account[]>(_baseUrl.Append(AccountsBaseUri), null);
        }

        public Task<ResultSet<Account>> GetAllAccounts(AccountSortKey orderBy, SortOrder direction, AccountIncludeOptions includeOptions, int count, int offset, bool includeTotalCount)
        {
            // The keys come from nameof, so renaming a parameter also renames the query key the
            // server receives. The enums are passed as objects, and the micro service client
            // decides how they are written.
            var queryString = new Dictionary<string, object>
            {
                {nameof(orderBy), orderBy},
                {nameof(direction), direction},
                {nameof(count), count},
                {nameof(offset), offset},
                {nameof(includeTotalCount), includeTotalCount},
                {nameof(includeOptions), includeOptions}
            };

            return _microServiceClient.Get<ResultSet<Account>>(_baseUrl.Append(AccountsV2BaseUri), queryString);
        }

        public Task<ResultSet<Account>> GetAllAccounts(string filter, AccountSortKey orderBy, SortOrder direction, AccountIncludeOptions includeOptions, int count, int offset, bool includeTotalCount)
        {
            // A null filter is sent as an empty string, so the filter key is always in the query.
            var queryString = new Dictionary<string, object>
            {
                {nameof(filter), filter ?? string.Empty},
                {nameof(orderBy), orderBy},
                {nameof(direction), direction},
                {nameof(count), count},
                {nameof(offset), offset},
                {nameof(includeTotalCount), includeTotalCount},
                {nameof(includeOptions), includeOptions}
            };

            return _microServiceClient.Get<ResultSet<Account>>(_baseUrl.Append(AccountsV2BaseUri), queryString);
        }


        public Task<Account> GetAccountByDomainAndUsername(string domainId, string username, string fqdn)
        {
            // The segments are interpolated as given. For example, domainId "d1" and username "u1"
            // give /api/domains/d1/accounts/u1.
            var uri = $"/api/domains/{domainId}/accounts/{username}";

            // A null, empty or whitespace-only fqdn sends the request with no query values at all.
            if (string.IsNullOrWhiteSpace(fqdn))
            {
                return _microServiceClient.Get<Account>(_baseUrl.Append(uri), null);
            }

            var queryString = new Dictionary<string, object>
            {
                {"fqdn", fqdn}
            };

            return _microServiceClient.Get<Account>(_baseUrl.Append(uri), queryString);
        }

        public Task<Account> GetAccountById(Guid accountId)
        {
            // An empty id is rejected before any request is built. DeleteAccount and UpdateAccount
            // apply the same check.
            if (accountId == Guid.Empty) throw new ArgumentException(nameof(accountId));

            var uri = GetAccountUri(accountId);
            return _microServiceClient.Get<Account>(_baseUrl.Append(uri), null);
        }

        public Task<IHttpCreationResponse<NewAccountResponse>> CreateAccount(NewAccount newAccount)
        {
            if (newAccount == null) throw new ArgumentNullException(nameof(newAccount));

            return _microServiceClient.Create<NewAccount, NewAccountResponse>(_baseUrl.Append(AccountsBaseUri), newAccount);
        }

        public Task<IHttpCreationResponse> BulkCreateAccounts(NewAccountBulk newAccountBulk)
        {
            if (newAccountBulk == null) throw new ArgumentNullException(nameof(newAccountBulk));

            // Bulk create and bulk delete share this URL and differ only by verb. The delete sends
            // the selector as its body.
            var url = _baseUrl.Append("/api/accounts/bulk");

            return _microServiceClient.Create(url, newAccountBulk);
        }

        public Task BulkDeleteAccounts(AccountSelector selector)
        {
            if (selector == null) throw new ArgumentNullException(nameof(selector));

            var url = _baseUrl.Append("/api/accounts/bulk");

            return _microServiceClient.Delete(url, selector);
        }

        public Task DeleteAccount(Guid accountId)
        {
            if (accountId == Guid.Empty) throw new ArgumentException(nameof(accountId));

            var uri = GetAccountUri(accountId);
            return _microServiceClient.Delete(_baseUrl.Append(uri));
        }

        public Task UpdateAccount(Guid accountId, AccountUpdate accountUpdate)
        {
            if (accountId == Guid.Empty) throw new ArgumentException(nameof(accountId));

            var uri = GetAccountUri(accountId);
            return _microServiceClient.Update(_baseUrl.Append(uri), accountUpdate);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// This gives /api/accounts/ followed by the Guid in its default hyphenated form. That
        /// per-account path is shared by get, delete and update.
        /// </summary>
        private static string GetAccountUri(Guid accountId)
        {
            return $"{AccountsBaseUri}/{accountId}";
        }

        #endregion
    }
}
