/*
 * Contract for querying and managing environments. Reads come either unpaged (all, by launcher
 * group or by account group) or as a paged ResultSet sorted by an EnvironmentSortKey, optionally
 * filtered by schedule types. Every read takes EnvironmentIncludeOptions, which default to None.
 * Create returns a NewEnvironmentResponse, while Update and Delete return no value.
 */
using MideZa.Core.Storage;
using SeldaFen.Environments.Environments;
using SeldaFen.Environments.Schedules;
using System;
using System.Threading.Tasks;
using Environment = SeldaFen.Environments.Environments.Environment;

namespace SeldaFen.Environments.Clients.Environments
{
    public interface IEnvironmentsClient
    {
        Task<Environment[]> GetAll(
            EnvironmentIncludeOptions includeOptions = EnvironmentIncludeOptions.None);
        Task<Environment[]> GetByLauncherGroup(
            Guid launcherGroupId,
            EnvironmentIncludeOptions includeOptions = EnvironmentIncludeOptions.None);
        Task<Environment[]> GetByAccountGroup(
            Guid accountGroupId,
            EnvironmentIncludeOptions includeOptions = EnvironmentIncludeOptions.None);
        /// <summary>
        /// The paged form takes a sort key, a direction, a count, an offset and a total-count flag;
        /// the overload below puts a ScheduleTypes filter in front of the same arguments.
        /// </summary>
        Task<ResultSet<Environment>> GetAll(
            EnvironmentSortKey orderBy,
            SortOrder direction,
            int count,
            int offset,
            bool includeTotalCount,
            EnvironmentIncludeOptions includeOptions = EnvironmentIncludeOptions.None);
        Task<ResultSet<Environment>> GetAll(
            ScheduleTypes[] types,
            EnvironmentSortKey orderBy,
            SortOrder direction,
            int count,
            int offset,
            bool includeTotalCount,
            EnvironmentIncludeOptions includeOptions = EnvironmentIncludeOptions.None);
        Task<Environment> GetById(
            Guid environmentId,
            EnvironmentIncludeOptions includeOptions = EnvironmentIncludeOptions.None);
        Task<NewEnvironmentResponse> Create(NewEnvironment newEnvironment);
        Task Update(Guid environmentId, EnvironmentUpdate environmentUpdate);
        Task Delete(Guid environmentId);
    }
}
