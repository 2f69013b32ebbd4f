/*
 * Builds a DiscoveredSession for a session request by looking up the request's environment through
 * the environments client. The public async method fetches the environment and throws if none
 * comes back. The private overload then records the environment name on the shared progress view
 * model, logs it and pairs the request with the environment. The view model is shared state, so
 * each successful creation overwrites its EnvironmentName.
 */
using System;
using System.Threading.Tasks;
using Engine.BusinessLogic.ProgressViewModel;
using Engine.BusinessLogic.Values;
using SeldaFen.Environments.Clients.Environments;
using SeldaFen.Environments.Environments;
using SeldaFen.SessionRequests.Dtos.Requests;
using Microsoft.Extensions.Logging;
using Environment = SeldaFen.Environments.Environments.Environment;

namespace Engine.BusinessLogic.SessionManagement
{
    public class DiscoveredSessionFactory : IDiscoveredSessionFactory
    {
        private readonly IEnvironmentsClient _environmentsClient;
        private readonly IProgressViewModel _viewModel;
        private readonly ILogger<DiscoveredSessionFactory> _logger;

        public DiscoveredSessionFactory(IEnvironmentsClient environmentsClient, IProgressViewModel viewModel, ILogger<DiscoveredSessionFactory> logger)
        {
            if (environmentsClient == null)
                throw new ArgumentNullException(nameof(environmentsClient));
            if (viewModel == null)
                throw new ArgumentNullException(nameof(viewModel));
            if(logger == null)
                throw new ArgumentNullException(nameof(logger));

            _environmentsClient = environmentsClient;
            _viewModel = viewModel;
            _logger = logger;
        }

        /// <summary>
        /// A null result from GetById becomes an exception here, so the private overload can assume
        /// a non-null environment and its Name.
        /// </summary>
        public async Task<DiscoveredSession> CreateDiscoveredSession(SessionRequest sessionRequest)
        {
            var environment = await _environmentsClient.GetById(sessionRequest.EnvironmentId);
            if (environment == null)
                throw CreateEnvironmentDoesNotExistException(sessionRequest.EnvironmentId);
            return CreateDiscoveredSession(sessionRequest, environment);
        }

        private DiscoveredSession CreateDiscoveredSession(SessionRequest sessionRequest, Environment environment)
        {
            // Setting the name before the session is returned means the progress view shows the
            // environment by the time the caller gets the DiscoveredSession.
            _viewModel.EnvironmentName = environment.Name;
            _logger.LogInformation(
                $"Discovered environment {environment.Name} for session request {sessionRequest.RequestId}");

            return new DiscoveredSession(sessionRequest, environment);
        }

        /// <summary>
        /// Returns a plain Exception rather than throwing it, so the throw stays visible at the
        /// call site; its message comes from the text resources and includes the missing id.
        /// </summary>
        private Exception CreateEnvironmentDoesNotExistException(Guid environmentId)
        {
            return new Exception(Resources.TextResources.SessionManagement.EnvironmentCannotBeFound(environmentId));
        }
    }
}
