/*
 * Read contract for applications: the unpaged list, a sorted page as a ResultSet with an optional
 * total count, one application by id, and that application's credentials.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.Applications;
using MideZa.Core.Storage;

namespace SeldaFen.Applications.Clients.Applications
{
    public interface IApplicationsReadOnlyClient
    {
        Task<Application[]> GetAllApplications();
        Task<ResultSet<Application>> GetAllApplications(ApplicationSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount);
        Task<Application> GetApplicationById(Guid applicationId);
        Task<SeldaFen.Applications.ApplicationCredentials.Credentials> GetCredentialsById(Guid applicationId);
    }
}
