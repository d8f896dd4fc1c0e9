/*
 * Serves presence data by joining user, presence and group lists from three repositories in
 * memory, matching rows to users by Guid and users to groups by group ID. Each query reloads whole
 * lists from the repositories and filters them with LINQ. Deletion and the attendance check hand
 * their arguments straight to the presence repository and return its answer. Generation builds one
 * present row per lesson and per group user, then passes all the rows to the repository in one
 * call.
 */
using Demo.Data.Repository;
using Demo.Domain.Models;

namespace Demo.Domain.UseCase;

public class PresenceUseCase : IPresenceUseCase{
    private readonly IUserRepository _repositoryUserImpl;
    private readonly IPresenceRepository _repositoryPresenceImpl;
    private readonly IGroupRepository _repositoryGroupImpl;

    public PresenceUseCase(IPresenceRepository repositoryPresenceImpl, IUserRepository repositoryUserImpl, 
        IGroupRepository repositoryGroupImpl){
        
        _repositoryPresenceImpl = repositoryPresenceImpl;
        _repositoryUserImpl = repositoryUserImpl;
        _repositoryGroupImpl = repositoryGroupImpl;
    }

    /// <summary>
    /// Collects the group's users once, then keeps the presence rows whose UserGuid belongs to one
    /// of them. The group name is looked up with First inside the projection, once per kept row. An
    /// unknown groupID throws InvalidOperationException only if some row matched; with no matching
    /// rows the result is an empty list.
    /// </summary>
    public List<Presence> GetPresenceByGroup(int groupID){
        List<UserLocalEntity> usersByGroup = _repositoryUserImpl
            .GetAllUser().Where(user => user.GroupID == groupID).ToList();
        return _repositoryPresenceImpl.GetAllPresences().Where(x => 
            usersByGroup.Any(user => user.Guid == x.UserGuid)).Select(presence =>     
                new Presence{
                    User = new User{Guid = presence.UserGuid, Group = new Group{ID = groupID, 
                        Name = _repositoryGroupImpl.GetAllGroup().First(group => group.ID == groupID).Name},
                        FIO = usersByGroup.First(user => user.Guid == presence.UserGuid).FIO},
                    LessonNumber = presence.LessonNumber,
                    Date = presence.Date,
                    IsAttedance = presence.IsAttedance,
                }
            ).ToList();
    }

    /// <summary>
    /// Uses the same join as GetPresenceByGroup but keeps only rows marked absent.
    /// </summary>
    public List<Presence> GetFalsePresenceByGroup(int groupID){
                List<UserLocalEntity> usersByGroup = _repositoryUserImpl
            .GetAllUser().Where(user => user.GroupID == groupID).ToList();
        return _repositoryPresenceImpl.GetAllPresences().Where(x => 
            usersByGroup.Any(user => user.Guid == x.UserGuid) && x.IsAttedance == false).Select(presence =>
                new Presence{
                    User = new User{Guid = presence.UserGuid, Group = new Group{ID = groupID, 
                        Name = _repositoryGroupImpl.GetAllGroup().First(group => group.ID == groupID).Name},
                        FIO = usersByGroup.First(user => user.Guid == presence.UserGuid).FIO},
                    LessonNumber = presence.LessonNumber,
                    Date = presence.Date,
                    IsAttedance = presence.IsAttedance,
                }
            ).ToList();
    }

    /// <summary>
    /// The user is read once, but its fields are used only inside the projection. With no matching
    /// rows, the result is empty without touching the user or the group.
    /// </summary>
    public List<Presence> GetPresenceByUser(Guid userGuid){
        UserLocalEntity user = _repositoryUserImpl.GetUserByGuid(userGuid);
        return _repositoryPresenceImpl.GetAllPresences().Where(p => userGuid == p.UserGuid).Select(presence => 
            new Presence{
                User = new User{Guid = user.Guid, Group = new Group{ID = user.GroupID, Name = _repositoryGroupImpl.GetAllGroup().First(group => group.ID == user.GroupID).Name},FIO = user.FIO},
                LessonNumber = presence.LessonNumber,
                Date = presence.Date,
                IsAttedance = presence.IsAttedance
            }
        ).ToList();
    }

    /// <summary>
    /// Works like GetPresenceByUser, restricted to rows marked absent.
    /// </summary>
    public List<Presence> GetFalsePresenceByUser(Guid userGuid){
        UserLocalEntity user = _repositoryUserImpl.GetUserByGuid(userGuid);
        return _repositoryPresenceImpl.GetAllPresences().Where(p => userGuid == p.UserGuid && p.IsAttedance == false).Select(presence => 
            new Presence{
                User = new User{Guid = user.Guid, Group = new Group{ID = user.GroupID, Name = _repositoryGroupImpl.GetAllGroup().First(group => group.ID == user.GroupID).Name},FIO = user.FIO},
                LessonNumber = presence.LessonNumber,
                Date = presence.Date,
                IsAttedance = presence.IsAttedance
            }
        ).ToList();
    }

    /// <summary>
    /// Keeps rows of the group's users whose date equals date exactly. The date test sits inside
    /// Any but does not depend on the user.
    /// </summary>
    public List<Presence> GetPresenceByGroupByTime(int groupID, DateOnly date){
        List<UserLocalEntity> usersByGroup = _repositoryUserImpl
            .GetAllUser().Where(user => user.GroupID == groupID).ToList();
        return _repositoryPresenceImpl.GetAllPresences().Where(x => 
            usersByGroup.Any(user => user.Guid == x.UserGuid && x.Date == date)).Select(presence =>
                new Presence{
                    User = new User{Guid = presence.UserGuid, Group = new Group{ID = groupID, 
                        Name = _repositoryGroupImpl.GetAllGroup().First(group => group.ID == groupID).Name},
                        FIO = usersByGroup.First(user => user.Guid == presence.UserGuid).FIO},
                    LessonNumber = presence.LessonNumber,
                    Date = presence.Date,
                    IsAttedance = presence.IsAttedance,
                }
            ).ToList();
    }


    /// <summary>
    /// Builds the report for a group. A default Guid means all users of the group; otherwise only
    /// that user, and only if they belong to GroupID. Each date bound that is set filters, inclusive;
    /// with neither, no date filter is applied.
    /// </summary>
    public PresenceGet GetPresencebyAll(int GroupID, DateOnly? start = null, DateOnly? end = null, Guid userGuid = default) {
        // A set userGuid must still belong to GroupID; a user from another group gives no users
        // and an empty list.
        IEnumerable<UserLocalEntity> users = null;
        if (userGuid == default) {
            users = _repositoryUserImpl.GetAllUser().Where(x => x.GroupID == GroupID);
        } else {
            users = _repositoryUserImpl.GetAllUser().Where(x => x.GroupID == GroupID && x.Guid == userGuid);
        }
        // Flat list with one entry per kept row, ordered by user and then by repository order.
        var result = new List<UserForPresence>();
        
        // users is a lazy query, so the user repository is read only when this loop starts.
        foreach (var user in users) {
            IEnumerable<PresenceLocalEntity> allPresences;
            
            // Both branches pick the current user's rows, since a set userGuid only admits users
            // with that Guid.
            if (userGuid != default) {
                allPresences = _repositoryPresenceImpl.GetAllPresences().Where(x => x.UserGuid == userGuid).ToList();
            } else {
                allPresences = _repositoryPresenceImpl.GetAllPresences().Where(x => x.UserGuid == user.Guid).ToList();
            }
            
            foreach (var presence in allPresences) {
                // start = 2024-09-01 and end = 2024-09-07 keeps rows dated 1 through 7.
                // A bound left null does not filter.
                if ((start == null || presence.Date >= start) && (end == null || presence.Date <= end)) {
                    result.Add(new UserForPresence{
                        FIO = user.FIO,
                        lesson_number = presence.LessonNumber,
                        date = presence.Date,
                        isAttendance = presence.IsAttedance
                    });
                }
            }
        }
        
        // A GroupID that matches no group gives an empty name (and no users).
        return new PresenceGet{
            gruop_name = _repositoryGroupImpl.GetAllGroup().FirstOrDefault(x => x.ID == GroupID)?.Name ?? "",
            users = result
        };
    }


    /// <summary>
    /// These deletes and the attendance check below add no logic; their boolean comes from the
    /// presence repository.
    /// </summary>
    public bool DeletePresence()
    {
        return _repositoryPresenceImpl.DeletePresence();
    }
    public bool DeletePresenceByGroup(int groupID)
    {
        return _repositoryPresenceImpl.DeletePresenceByGroup(groupID);
    }

    public bool DeletePresenceByUser(Guid userGuid)
    {
        return _repositoryPresenceImpl.DeletePresenceByUser(userGuid);
    }

    /// <summary>
    /// The range is passed through untouched, so whether its bounds are inclusive is decided by the
    /// repository.
    /// </summary>
    public bool DeletePresenceByRange(DateOnly start, DateOnly end)
    {
        return _repositoryPresenceImpl.DeletePresenceByRange(start, end); 
    }


    /// <summary>
    /// Returns the repository's answer: false when no lesson of the range was found.
    /// </summary>
    public bool IsAttedance(int firstLesson, int lastLesson, DateOnly date, Guid UserGuid)
    {
        return _repositoryPresenceImpl.IsAttedance(firstLesson, lastLesson, date, UserGuid);
    }

    public bool GeneratePresence(int firstLesson, int lastLesson, int groupID, DateOnly date) {
        List<UserLocalEntity> users = _repositoryUserImpl.GetAllUser().Where(x => x.GroupID == groupID).ToList();
        // The group name is looked up with First before any row is built, so an unknown groupID
        // throws InvalidOperationException and nothing is written.
        String groupName = _repositoryGroupImpl.GetAllGroup().First(group => group.ID == groupID).Name;

        List<Presence> presences = new List<Presence>();
        // Rows are built lesson by lesson: lessons 1 to 3 for a group of 20 users give 60 rows,
        // with all 20 users for lesson 1 first. With firstLesson above lastLesson the loop adds
        // nothing, and an empty list is still passed on.
        for (int i = firstLesson; i <= lastLesson; i++) {
            foreach (UserLocalEntity user in users) {
                presences.Add(new Presence {
                    User = new User { 
                        Group = new Group { 
                            ID = groupID, 
                            Name = groupName 
                        }, 
                        FIO = user.FIO, 
                        Guid = user.Guid 
                    },
                    IsAttedance = true,
                    Date = date,
                    LessonNumber = i
                });
            }
        }
        
        // Only Guid, attendance, lesson number and date reach the repository; the group and FIO
        // set above are dropped.
        List<PresenceLocalEntity> list = presences.Select(x => new PresenceLocalEntity{
            UserGuid = x.User.Guid,
            IsAttedance = x.IsAttedance,
            LessonNumber = x.LessonNumber,
            Date = x.Date
        }).ToList();
        _repositoryPresenceImpl.GeneratePresence(list);
        
        
        // Returns true whatever the repository does with the rows.
        return true;
    }

    /// <summary>
    /// Generates seven consecutive days, date to date + 6, each through GeneratePresence.
    /// </summary>
    public bool GeneratePresenceWeek(int firstLesson, int lastLesson, int groupID, DateOnly date){
        // Each day reloads users and group, so a missing group throws on the first day before any
        // row is written.
        for (int i = 0; i < 7; i++){
            GeneratePresence(firstLesson, lastLesson, groupID, date.AddDays(i));
        }
        return true;
    }
}
