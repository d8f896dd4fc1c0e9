/*
 * Contract for users keyed by Guid: lookups by Guid or group, creation by group name, updates, and
 * removal by Guid, by name within a group, or by whole group.
 */
using Demo.Domain.Models;

namespace Demo.Data.Repository
{
    public interface IUserRepository
    {
        public List<UserLocalEntity> GetAllUser();
        public UserLocalEntity GetUserByGuid(Guid guid);
        public List<UserLocalEntity> GetUsersByGroupID(int groupID);

        public UserLocalEntity CreateUser(string FIO, string GroupName);
        public bool RemoveUserByGuid(Guid guid);

        public bool RemoveUserByFIOnGroup(string FIO, int groupID);

        public bool RemoveUsersByGroupID(int groupID);

        public UserLocalEntity UpdateUser(UserLocalEntity updatedUser);

    }
}
