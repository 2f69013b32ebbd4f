/*
 * Read-only group membership. It can list every member, list one sorted page with an optional
 * total, or fetch a member by group and account id.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Accounts.Groups.Members;
using MideZa.Core.Storage;

namespace SeldaFen.Accounts.Clients.Groups.Members
{
    public interface IAccountGroupMembersReadOnlyClient
    {
        Task<GroupMember[]> GetAllMembersByGroup(Guid groupId);
        Task<ResultSet<GroupMember>> GetAllMembersByGroup(Guid groupId, GroupMemberSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount);
        Task<GroupMember> GetMemberById(Guid groupId, Guid accountId);
    }
}
