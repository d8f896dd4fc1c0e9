using Demo.Domain.Models;

namespace Demo.Domain.UseCase
{
    /// <summary>
    /// Contract for student use cases. Students are found by GUID, by group ID, or by FIO together
    /// with a group ID.
    /// </summary>
    public interface IUserUseCase
    {
        /// <summary>
        /// Get all the users
        /// </summary>
        /// <returns>Select all users (list)</returns>
        List<User> GetAllUsers();

        /// <summary>
        /// Create user
        /// </summary>
        /// <param name="user">user class: GUID + FIO + userGroup, need userGroup = GroupID</param>
        /// <returns>Insert user (bool)</returns>
        bool CreateUser(User user);

        /// <summary>
        /// Create user UI
        /// </summary>
        /// <param name="FIO">user FIO</param>
        /// <param name="GroupName">groupname, func find groupid</param>
        /// <returns>Insert user (bool)</returns>
        bool CreateUserUI(string FIO, string GroupName);

        /// <summary>
        /// Delete user
        /// </summary>
        /// <param name="userGuid">User guid</param>
        /// <returns>Delete user (bool)</returns>
        bool RemoveUserByGuid(Guid userGuid);

        /// <summary>
        /// Remove user
        /// </summary>
        /// <param name="FIO">FIO</param>
        /// <param name="groupID">Group id</param>
        /// <returns>Delete user (bool), work together (FIO and groupIDw, need searc by both)</returns>
        bool RemoveUserByFIOnGroup(string FIO, int groupID);

        /// <summary>
        /// Update user
        /// </summary>
        /// <param name="user">user class: GUID + FIO + userGroup, need userGroup = GroupID</param>
        /// <returns>Update user (User)</returns>
        User UpdateUser(User user);

        /// <summary>
        /// Get user by guid
        /// </summary>
        /// <param name="userGuid">User guid</param>
        /// <returns>User</returns>
        User GetUserByGuid(Guid userGuid);

        /// <summary>
        /// Get user by group id
        /// </summary>
        /// <param name="groupID">Group's id</param>
        /// <returns>Select all users (list)</returns>
        List<User> GetUsersByGroupID(int groupID);

        /// <summary>
        /// Import students from a file
        /// </summary>
        /// <param name="path">file path, one student a line: "FIO Guid GroupID GroupName"</param>
        /// <returns>Insert users (bool)</returns>
        bool ImportStudents(string path);
    }
}
