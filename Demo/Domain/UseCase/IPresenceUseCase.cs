using Demo.Domain.Models;

namespace Demo.Domain.UseCase
{
    /// <summary>
    /// Contract for attendance records. Queries filter by group, student or date, and generation
    /// works on a lesson range for one group.
    /// </summary>
    public interface IPresenceUseCase
    {
        /// <summary>
        /// Get presence by group
        /// </summary>
        /// <param name="groupID">group id</param>
        /// <returns>List (Presence)</returns>
        List<Presence> GetPresenceByGroup(int groupID);

        /// <summary>
        /// Get presence by Group and time
        /// </summary>
        /// <param name="groupID">group id</param>
        /// <param name="date">Time</param>
        /// <returns>List (Presence)</returns>
        List<Presence> GetPresenceByGroupByTime(int groupID, DateOnly date);

        /// <summary>
        /// Get presence by User
        /// </summary>
        /// <param name="userGuid">User guid</param>
        /// <returns>List (Presence)</returns>
        List<Presence> GetPresenceByUser(Guid userGuid);

        /// <summary>
        /// Get false presence by student
        /// </summary>
        /// <param name="userGuid">user guid</param>
        /// <returns>List (Presence)</returns>
        List<Presence> GetFalsePresenceByUser(Guid userGuid);

        /// <summary>
        /// Get false presence by group
        /// </summary>
        /// <param name="groupID">group id</param>
        /// <returns>List (Presence)</returns>
        List<Presence> GetFalsePresenceByGroup(int groupID);

        /// <summary>
        /// Get Presences and information about user and group
        /// </summary>
        /// <param name="GroupID">Group id</param>
        /// <param name="start">date start, null get all or week</param>
        /// <param name="end">date end, if start = null 0 = week, else any day</param>
        /// <param name="userGuid">if get info about presence by user or all of them</param>
        PresenceGet GetPresencebyAll(int GroupID, DateOnly? start = null, DateOnly? end = null, Guid userGuid = default);

        /// <summary>
        /// Delete all prsence
        /// </summary>
        /// <returns>Delete all presences (bool)</returns>
        bool DeletePresence();

        /// <summary>
        /// Delete presence by group id
        /// </summary>
        /// <param name="groupID">Group's Id</param>
        /// <returns>Delete presence by group id</returns>
        bool DeletePresenceByGroup(int groupID);

        /// <summary>
        /// Delete presence by user guid
        /// </summary>
        /// <param name="userGuid">User guid</param>
        bool DeletePresenceByUser(Guid userGuid);

        /// <summary>
        /// Takes two dates, start and end, as a range, unlike DeletePresence, which takes no
        /// arguments.
        /// </summary>
        bool DeletePresenceByRange(DateOnly start, DateOnly end);

        /// <summary>
        /// Takes a lesson range from firstLesson to lastLesson, a date and a student GUID, and
        /// returns a bool.
        /// </summary>
        bool IsAttedance(int firstLesson, int lastLesson, DateOnly date, Guid UserGuid);

        /// <summary>
        /// Creates attendance for one group on one date, for lessons firstLesson to lastLesson.
        /// </summary>
        bool GeneratePresence(int firstLesson, int lastLesson, int groupID, DateOnly date);

        /// <summary>
        /// Takes the same arguments as GeneratePresence but covers a week starting from date rather
        /// than a single day.
        /// </summary>
        bool GeneratePresenceWeek(int firstLesson, int lastLesson, int groupID, DateOnly date);
    }
}
