/*
 * User storage contract keyed by Guid: lookups by group, creation by group name rather than ID,
 * and removal by Guid, by FIO within a group, or by group.
 */
using Demo.Domain.Models;

namespace Demo.Data.Repository
{
    public interface IUserRepository
    {
        List<UserLocalEntity> GetAllUser();

        UserLocalEntity? GetUserByGuid(Guid guid);

        List<UserLocalEntity> GetUsersByGroupID(int groupID);

        UserLocalEntity CreateUser(string FIO, string GroupName);

        bool RemoveUserByGuid(Guid guid);

        bool RemoveUserByFIOnGroup(string FIO, int groupID);

        bool RemoveUsersByGroupID(int groupID);
        UserLocalEntity UpdateUser(UserLocalEntity updatedUser);

    }
}
