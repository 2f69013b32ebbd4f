/*
 * Account group operations. The first listing returns every group, and the overload returns one
 * sorted page with an optional total count. Groups can also be created, updated and deleted by id.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Accounts.Groups;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;

namespace SeldaFen.Accounts.Clients.Groups
{
    public interface IAccountGroupsClient
    {
        Task<Group[]> GetAllGroups();
        Task<ResultSet<Group>> GetAllGroups(GroupSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount);
        Task<Group> GetGroupById(Guid groupId);
        Task<IHttpCreationResponse<NewGroupResponse>> CreateGroup(NewGroup newGroup);

        Task UpdateGroup(Guid groupId, GroupUpdate groupUpdate);

        Task DeleteGroup(Guid groupId);
    }
}
