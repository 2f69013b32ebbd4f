/*
 * TestRunClient implements ITestRunService by sending HTTP requests through IMicroServiceClient.
 * It builds every route from one base URI taken from options at construction. Some HTTP failures
 * are turned into contract-level exceptions: a 409 on create or delete becomes
 * InvalidOperationException, and a core NotFoundException on event triggering becomes the contract
 * NotFoundException. Every other error reaches the caller unchanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SeldaFen.LoadTests.Contract;
using SeldaFen.LoadTests.Contract.Pagination;
using SeldaFen.LoadTests.Contract.Routing;
using SeldaFen.LoadTests.Contract.TestRuns;
using MideZa.Core.Exceptions;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;
using Microsoft.Extensions.Options;

namespace SeldaFen.LoadTests.Client
{
    public class TestRunClient : ITestRunService
    {
        private readonly IMicroServiceClient _client;
        private readonly Uri _baseUri;

        public TestRunClient(IMicroServiceClient client, IOptions<TestRunClientOptions> options)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));

            // Throws if either the options wrapper or its Value is null. The base URI itself is
            // not checked here.
            var value = options?.Value ?? throw new ArgumentNullException(nameof(options));
            _baseUri = value.BaseUri;
        }

        public async Task<Guid> Create(NewTestRun newTestRun, CancellationToken cancellationToken)
        {
            if (newTestRun == null)
            {
                throw new ArgumentNullException(nameof(newTestRun));
            }

            IHttpCreationResponse<string> resource;
            try
            {
                // The server answers with the new resource's identifier as a string, which is
                // parsed into a Guid below.
                resource = await _client.Create<NewTestRun, string>(RouteExtensions.Create(_baseUri), newTestRun)
                    .ConfigureAwait(false);
            }
            catch (BadRequestException e) when (e.StatusCode == 409)
            {
                // Only status 409 is converted, because it means a test run is already active.
                // Other BadRequestException status codes propagate unchanged.
                throw new InvalidOperationException("There is already an active test-run, unable to create a second one.", e);
            }

            // new Guid throws FormatException if the returned string is not a recognised GUID
            // format.
            return new Guid(resource.Resource);
        }

        public async Task<TestRun> Get(Guid id, TestRunIncludeOptions includeOptions, CancellationToken cancellationToken)
        {
            // The include options are encoded into the route, so they shape what the server
            // returns.
            var route = _baseUri.Get(id, includeOptions);
            var result = await _client.Get<TestRun>(route, null)
                .ConfigureAwait(false);

            return result;
        }

        public async Task<ResultSet<TestRun>> GetList(TestState[] states, Guid? scheduleId, PaginationOptions<TestRunSortKey> paginationOptions, TestRunIncludeOptions includeOptions, CancellationToken cancellationToken)
        {
            var route = _baseUri.GetList(states, scheduleId, paginationOptions, includeOptions);
            var result = await _client.Get<ResultSet<TestRun>>(route, null)
                .ConfigureAwait(false);

            return result;
        }

        public async Task TriggerEvent(Guid id, NewTestRunEvent testRunEvent, CancellationToken cancellationToken)
        {
            try
            {
                // A core NotFoundException is replaced by the contract's NotFoundException
                // carrying the entity name and id. The original exception is not attached as an
                // inner exception.
                await _client.Create<NewTestRunEvent>(_baseUri.TriggerEvent(id), testRunEvent)
                    .ConfigureAwait(false);
            }
            catch (MideZa.Core.Exceptions.NotFoundException)
            {
                throw new SeldaFen.LoadTests.Contract.Exceptions.NotFoundException(nameof(TestRun), id);
            }
        }

        public async Task UpdateResults(Guid id, TestRunUpdate update, CancellationToken cancellationToken)
        {
            // The empty id is rejected before the null check on the update, so the caller sees the
            // id error first when both are invalid.
            if (id == Guid.Empty)
            {
                throw new ArgumentException("TestRunId cannot be empty");
            }

            if (update == null)
            {
                throw new ArgumentNullException(nameof(update));
            }

            await _client.Update(_baseUri.UpdateResults(id), update).ConfigureAwait(false);
        }

        public async Task UpdateComment(Guid id, TestRunCommentUpdate update, CancellationToken cancellationToken)
        {
            if (id == Guid.Empty)
            {
                throw new ArgumentException("TestRunId cannot be empty");
            }

            if (update == null)
            {
                throw new ArgumentNullException(nameof(update));
            }

            await _client.Update(_baseUri.UpdateComment(id), update).ConfigureAwait(false);
        }

        public async Task<int> Delete(TestRunSelector selector, CancellationToken cancellationToken)
        {
            try
            {
                // The selector is encoded into a single delete route, and the server reports how
                // many test runs it removed.
                var nDeleted = await _client.DeleteMany(_baseUri.Delete(selector)).ConfigureAwait(false);
                return nDeleted;
            }
            catch (BadRequestException e) when (e.StatusCode == 409)
            {
                // A 409 here means the selector matched at least one active test run.
                throw new InvalidOperationException("Can't delete active TestRuns.'", e);
            }
        }

        public async Task DeleteTestRunCounter(Guid id, CancellationToken cancellationToken)
        {
            // Unlike the update methods, no empty-id check is made here.
            await _client.Delete(_baseUri.DeleteTestRunCounter(id)).ConfigureAwait(false);
        }
    }

    public class TestRunClientOptions
    {
        /// <summary>
        /// Filled in by AddLoadTestClient. It serves as the root for every route the client builds.
        /// </summary>
        public Uri BaseUri { get; set; }
    }
}
