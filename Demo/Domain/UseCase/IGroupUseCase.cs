using Demo.Domain.Models;

namespace Demo.Domain.UseCase
{
    /// <summary>
    /// Contract for group use cases. Reads return Group models, and GetAllGroupsWithUsers returns
    /// GroupCon values instead.
    /// </summary>
    public interface IGroupUseCase
    {
        /// <summary>
        /// Get all the groups
        /// </summary>
        List<Group> GetAllGroups();

        /// <summary>
        /// Returns GroupCon values rather than Group, one per group, for callers that need a
        /// group's students with it.
        /// </summary>
        List<GroupCon> GetAllGroupsWithUsers();

        /// <summary>
        /// Delete group by ID
        /// </summary>
        /// <param name="groupID">Group's id</param>
        /// <returns>Delete group by ID (bool)</returns>
        bool RemoveGroupByID(int groupID);

        /// <summary>
        /// Works by group ID, like RemoveGroupByID, and returns a bool result.
        /// </summary>
        bool RemoveUsersByGroup(int groupID);

        /// <summary>
        /// Update group
        /// </summary>
        /// <param name="group">group, need id and another param</param>
        Group UpdateGroup(Group group);

        /// <summary>
        /// Get group by ID
        /// </summary>
        /// <param name="groupID">Group's id</param>
        /// <returns>Select (Group)</returns>
        Group GetGroupById(int groupID);

        /// <summary>
        /// Takes only a name, so the caller does not supply a group ID.
        /// </summary>
        bool CreateGroup(string Name);

    }
}
