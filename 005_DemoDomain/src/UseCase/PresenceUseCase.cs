/*
 * Serves attendance data by turning stored presence rows into domain Presence lists or a
 * PresenceGet summary. The group, user, absence-by-group and combined-filter reads open their own
 * DemoDbContext and load user and group with Include. The absences-by-user and by-date reads take
 * their rows from PresenceRepository instead. Every mapping inverts the stored IsAbsent into
 * IsAttedance. The delete, marking and generation methods create a new PresenceRepository per call
 * and return its boolean.
 */
using Demo.Data.Postgres.Scripting;
using Demo.Data.Repository;
using Demo.Domain.Models;
using Microsoft.EntityFrameworkCore;

namespace Demo.Domain.UseCase;

public class PresenceUseCase: IPresenceUseCase
{
    public List<Presence> GetPresenceByGroup(int groupID)
    {
        // The context stays open until the method returns, so the loop reads navigation data while
        // it is still alive.
        using var context = new DemoDbContext();
            
        // Rows come back with User and Group attached. A group with no users or no lessons yields
        // an empty list.
        var query = context.Presence
            .Include(presence => presence.User)  // Eager load related User
            .ThenInclude(user => user.Group) // Eager load related Group
            .Where(presence => presence.User.GroupID == groupID);  // Filter by groupID

        var presences = query.ToList();

        List<Presence> result = new List<Presence>();

        foreach (var presence in presences)
        {
            var temp = new Presence()
            {
                Date = presence.DateTime,
                IsAttedance = !presence.IsAbsent,
                LessonNumber = presence.LessonNumber,
                User = new User()
                {
                    FIO = presence.User.FIO,
                    Guid = presence.User.Guid,
                    Group = new Group()
                    {
                        ID = presence.User.GroupID,
                        Name = presence.User.Group.Name,
                    }
                }
            };
                        
            result.Add(temp);
        }
            
        return result;
    }

    /// <summary>
    /// Selects only rows whose stored IsAbsent is true, i.e. absences, filtered in the database.
    /// </summary>
    public List<Presence> GetFalsePresenceByGroup(int groupID)
    {
        using var context = new DemoDbContext();
            
        var query = context.Presence
            .Include(presence => presence.User)  // Eager load related User
            .ThenInclude(user => user.Group) // Eager load related Group
            .Where(presence => presence.User.GroupID == groupID && presence.IsAbsent == true);  // Filter by groupID

        var presences = query.ToList();

        List<Presence> result = new List<Presence>();

        foreach (var presence in presences)
        {
            // Only IsAbsent rows pass the query, so IsAttedance is false for every record returned
            // here.
            var temp = new Presence()
            {
                Date = presence.DateTime,
                IsAttedance = !presence.IsAbsent,
                LessonNumber = presence.LessonNumber,
                User = new User()
                {
                    FIO = presence.User.FIO,
                    Guid = presence.User.Guid,
                    Group = new Group()
                    {
                        ID = presence.User.GroupID,
                        Name = presence.User.Group.Name,
                    }
                }
            };
                        
            result.Add(temp);
        }
            
        return result;
    }
    public List<Presence> GetPresenceByUser(Guid userGuid)
    {
        using var context = new DemoDbContext();
        
        // The Guid is matched on the presence row's own UserGuid column; an unknown Guid gives an
        // empty list.
        var query = context.Presence
            .Where(presence => presence.UserGuid == userGuid)
            .Include(presence => presence.User)
            .ThenInclude(user => user.Group);

        var presences = query.ToList();

        List<Presence> result = new List<Presence>();
            
        foreach (var presence in presences)
        {
            var temp = new Presence()
            {
                Date = presence.DateTime,
                IsAttedance = !presence.IsAbsent,
                LessonNumber = presence.LessonNumber,
                User = new User()
                {
                    FIO = presence.User.FIO,
                    Guid = presence.User.Guid,
                    Group = new Group()
                    {
                        ID = presence.User.GroupID,
                        Name = presence.User.Group.Name,
                    }
                }
            };
                        
            result.Add(temp);
        }
            
        return result;
    }
    public List<Presence> GetFalsePresenceByUser(Guid userGuid)
    {
        // Unlike GetFalsePresenceByGroup, the absence filter runs in memory over every row the
        // repository returns for this user. The mapping reads x.User.Group, so those rows must
        // arrive with user and group loaded.
        var res = new PresenceRepository().GetPresenceByUser(userGuid);

        List<Presence> result = res.Where(x => x.IsAbsent == true).Select(x => new Presence()
            {
                Date = x.DateTime,
                IsAttedance = !x.IsAbsent,
                LessonNumber = x.LessonNumber,
                User = new User()
                {
                    FIO = x.User.FIO,
                    Guid = x.User.Guid,
                    Group = new Group()
                    {
                        ID = x.User.GroupID,
                        Name = x.User.Group.Name,
                    }
                }
            })
            .ToList();

        return result;
    }

    public List<Presence> GetPresenceByGroupByTime(int groupID, DateOnly date)
    {
        // Which rows match the date is decided by PresenceRepository.GetPresenceByGroupByTime;
        // here each returned row is only mapped.
        var res = new PresenceRepository().GetPresenceByGroupByTime(groupID, date);

        List<Presence> result = res.Select(x => new Presence()
            {
                Date = x.DateTime,
                IsAttedance = !x.IsAbsent,
                LessonNumber = x.LessonNumber,
                User = new User()
                {
                    FIO = x.User.FIO,
                    Guid = x.User.Guid,
                    Group = new Group()
                    {
                        ID = x.User.GroupID,
                        Name = x.User.Group.Name,
                    }
                }
            })
            .ToList();

        return result;
    }

    /// <summary>
    /// Combines three filters: the group always applies, the dates only when given, and the user
    /// only when userGuid is not Guid.Empty.
    /// </summary>
    public PresenceGet GetPresencebyAll(
        int GroupID,
        DateOnly? start = null,
        DateOnly? end = null,
        Guid userGuid = new Guid()
        )
    {
        using var context = new DemoDbContext();
        
        var query = context.Presence
            .Include(presence => presence.User)
            .Include(presence => presence.User.Group)
            .Where(presence => presence.User.GroupID == GroupID)
            .Where(presence => (start == null || presence.DateTime >= start) && (end == null || presence.DateTime <= end))
            .Where(presence => userGuid == Guid.Empty || presence.UserGuid == userGuid);
        
        var presences = query.ToList();

        // Starts empty, so a query with no rows returns an empty name with an empty user list.
        var groupName = "";
        List<UserForPresence> result = new List<UserForPresence>();

        foreach (var presence in presences)
        {
            var temp = new UserForPresence()
            {
                FIO = presence.User.FIO,
                lesson_number = presence.LessonNumber,
                date = presence.DateTime,
                isAttendance = !presence.IsAbsent,
            };
            
            // Overwritten on each pass, so the name comes from the last row. The GroupID filter
            // means every row shares that one group.
            groupName = presence.User.Group.Name;
            
            result.Add(temp);
        }

        var res = new PresenceGet()
        {
            users = result,
            gruop_name = groupName ?? "",
        };             
        
        return res;
    }

    public bool DeletePresence()
    {
        // None of the delete methods add checks; each passes its arguments to a fresh
        // PresenceRepository and returns that repository's flag.
        return new PresenceRepository().DeletePresence();
    }

    public bool DeletePresenceByGroup(int groupID)
    {
        return new PresenceRepository().DeletePresenceByGroup(groupID);
    }

    public bool DeletePresenceByUser(Guid userGuid)
    {
        return new PresenceRepository().DeletePresenceByUser(userGuid);
    }

    public bool DeletePresenceByRange(DateOnly start, DateOnly end)
    {
        // The start and end go through unchanged; their order and inclusiveness are handled by the
        // repository.
        return new PresenceRepository().DeletePresenceByRange(start, end);
    }

    public bool IsAttedance(int firstLesson, int lastLesson, DateOnly date, Guid UserGuid)
    {
        // The lesson range, date and user Guid pass through unchanged to
        // PresenceRepository.IsAttedance.
        return new PresenceRepository().IsAttedance(firstLesson, lastLesson, date, UserGuid);
    }

    public bool GeneratePresence(int firstLesson, int lastLesson, int groupID, DateOnly date)
    {
        // GeneratePresence and GeneratePresenceWeek take the same arguments and differ only in
        // which repository method they call.
        return new PresenceRepository().GeneratePresence(firstLesson, lastLesson, groupID, date);
    }

    public bool GeneratePresenceWeek(int firstLesson, int lastLesson, int groupID, DateOnly date)
    {
        return new PresenceRepository().GeneratePresenceWeek(firstLesson, lastLesson, groupID, date);
    }
}
