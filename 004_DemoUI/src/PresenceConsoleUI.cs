using Demo.Domain.Services;

namespace Demo.UI;

public class PresenceConsoleUI
{
    public void DisplayPresenceByGroup(int groupID)
    {
        var _presenceService = new PresenceService();
        var allGroups = _presenceService.GetPresenceByGroupID(groupID);
        if(allGroups != null)
        {
            Console.WriteLine($"User|Guid|Group|GroupID|Присутствие(имя урока)|IsPresence");
            foreach(var presence in allGroups)
            {
                // A record without a lesson type shows the placeholder text instead of failing on
                // a null name.
                Console.WriteLine($"{presence.Name} | {presence.UserGuid} | {presence.Group} | {presence.GroupID} | {presence.TypeActBuilt?.Name ?? "нету"} | {presence.IsPresent}");
            }
        }
        else
        {
            Console.WriteLine("Нет таких записей в Присутствие");
        }
    }

    public void DisplayPresenceByGroupByTime(int groupID, DateOnly date)
    {
            var _presenceService = new PresenceService();
            var presences = _presenceService.GetAllPresenceByGroupForDate(groupID, date);
            // Null means no records; an empty collection prints the header with no rows.
            if(presences != null)
            {
                Console.WriteLine($"User|Guid|Group|GroupID|Присутствие(имя урока)|IsPresence");
                foreach(var presence in presences)
                {
                    // Records are filtered by date again here, so any returned row with a
                    // different date is skipped.
                    if (presence.Time == date)
                    {
                       Console.WriteLine($"{presence.Name} | {presence.UserGuid} | {presence.Group} | {presence.GroupID} | {presence.TypeActBuilt?.Name ?? "нету"} | {presence.IsPresent}");
                    }
                }
            }
            else
            {
                Console.WriteLine("У этой группы нету присутствие за указанное время");
            }
    }

    public void GeneratePresence(int firstLesson, int lastLesson, int groupID, DateOnly date)
    {
        var _generatePresenceService = new PresenceService();
        // The lesson numbers form a range from firstLesson to lastLesson; how the service handles
        // a reversed or empty range is decided there.
        _generatePresenceService.GenerateGroupPresence(firstLesson, lastLesson, groupID, date);
        Console.WriteLine($"Присутствие для группы с ID {groupID} на {date}");
    }

    public void GeneratePresenceWeek(int firstLesson, int lastLesson, int groupID, DateOnly date)
    {
        var _generatePresenceForWeek = new PresenceService();
        // Generates for the week starting at the given date, with the same lesson range as the
        // single-day call.
        _generatePresenceForWeek.GeneratePresenceForWeek(firstLesson, lastLesson, groupID, date);
        Console.WriteLine($"Присутствие для группы {groupID} на неделю с {date}");
    }

    public void IsAttedance(int firstLesson, int lastLesson, DateOnly date, Guid UserGuid)
    {
        var _isAttendancePresence = new PresenceService();
        _isAttendancePresence.IsAttendancePresence(firstLesson, lastLesson, date, UserGuid);
       
        // Printed whatever the service did, so it does not confirm that any record was changed.
        Console.WriteLine($"Посещение уроков с {firstLesson} по {lastLesson} студентом {UserGuid} от даты {date}");
    }
}
