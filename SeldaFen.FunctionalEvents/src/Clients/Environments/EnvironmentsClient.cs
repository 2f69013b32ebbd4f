/*
 * Calls the environments endpoints of the functional events service to list, read one, create,
 * update and delete environments. Each call joins a relative path to the host read once from the
 * settings and hands it to the shared microservice client. The two private helpers keep the
 * collection path and the per-id path in one place. Create posts to the collection, while
 * read-one, update and delete target /api/environments/{id}.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using SeldaFen.FunctionalEvents.Environments;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using Environment = SeldaFen.FunctionalEvents.Environments.Environment;

namespace SeldaFen.FunctionalEvents.Clients.Environments
{
	/// <summary>
	/// Inside this class Environment means the domain type named by the alias above, not
	/// System.Environment.
	/// </summary>
	public class EnvironmentsClient : IEnvironmentsClient
	{
		private readonly IMicroServiceClient _microServiceClient;
		private readonly Uri _baseUrl;

		public EnvironmentsClient(IMicroServiceClient microServiceClient, IFunctionalEventsClientSettings settings)
		{
			_microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));

			if (settings == null)
			{
				throw new ArgumentNullException(nameof(settings));
			}

			_baseUrl = settings.Host;
		}

		public Task<Environment[]> GetAll()
		{
			var uri = _baseUrl.Append(GetAllUrl());

			return _microServiceClient.Get<Environment[]>(uri);
		}

		public Task<Environment> GetById(Guid environmentId)
		{
			// The guard runs before any request and throws synchronously, since the method returns
			// the client's task directly instead of awaiting it.
			if (environmentId == Guid.Empty)
			{
				throw new ArgumentException("Id is not set", nameof(environmentId));
			}

			var uri = _baseUrl.Append(GetByIdUrl(environmentId));

			return _microServiceClient.Get<Environment>(uri);
		}

		public Task<IHttpCreationResponse> CreateEnvironment(NewEnvironment newEnvironment)
		{
			if (newEnvironment == null)
			{
				throw new ArgumentNullException(nameof(newEnvironment));
			}

			var uri = _baseUrl.Append(GetAllUrl());

			return _microServiceClient.Create(uri, newEnvironment);
		}

		public Task UpdateEnvironment(Guid environmentId, EnvironmentUpdate environmentUpdate)
		{
			if (environmentId == Guid.Empty)
			{
				throw new ArgumentException("Id is not set", nameof(environmentId));
			}

			if (environmentUpdate == null)
			{
				throw new ArgumentNullException(nameof(environmentUpdate));				
			}

			var uri = _baseUrl.Append(GetByIdUrl(environmentId));

			return _microServiceClient.Update(uri, environmentUpdate);
		}

		public Task DeleteEnvironment(Guid environmentId)
		{
			if (environmentId == Guid.Empty)
			{
				throw new ArgumentException(nameof(environmentId));
			}

			var uri = _baseUrl.Append(GetByIdUrl(environmentId));

			return _microServiceClient.Delete(uri);
		}

		private static string GetAllUrl()
		{
			return "/api/environments";
		}

		private static string GetByIdUrl(Guid environmentId)
		{
			// The Guid is written in its default hyphenated 36-character form after the collection
			// path.
			return $"{GetAllUrl()}/{environmentId}";
		}
	}
}
