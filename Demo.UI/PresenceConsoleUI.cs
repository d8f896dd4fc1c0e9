/*
 * Console front end for attendance: it prints a group's presence records, optionally for one date,
 * and passes generation and marking requests to the injected presence use case, echoing a
 * confirmation line. Each output row reads the record's User and that user's Group, so records
 * must come back with both filled in.
 */
using Demo.Domain.UseCase;

namespace Demo.UI;

public class PresenceConsoleUI
{
    private readonly IPresenceUseCase _presenceService;

    public PresenceConsoleUI(IPresenceUseCase presenceService)
    {
        _presenceService = presenceService;
    }

    public void DisplayPresenceByGroup(int groupID)
    {
        var presences = _presenceService.GetPresenceByGroup(groupID);
        if(presences != null)
        {
            Console.WriteLine($"User|Guid|Group|GroupID|Присутствие(имя урока)|IsPresence");
            foreach(var presence in presences)
            {
                Console.WriteLine($"{presence.User.FIO} | {presence.User.Guid} | {presence.User.Group.Name} | {presence.User.Group.ID} | {presence.LessonNumber} | {presence.IsAttedance}");
            }
        }
        else
        {
            Console.WriteLine("Нет таких записей в Присутствие");
        }
    }

    public void DisplayPresenceByGroupByTime(int groupID, DateOnly date)
    {
            var presences = _presenceService.GetPresenceByGroupByTime(groupID, date);
            if(presences != null)
            {
                Console.WriteLine($"User|Guid|Group|GroupID|Присутствие(имя урока)|IsPresence");
                foreach(var presence in presences)
                {
                    // Rows are filtered again by date here, so only records whose Date equals the
                    // requested date print; a non-null result with no match shows just the header.
                    if (presence.Date == date)
                    {
                       Console.WriteLine($"{presence.User.FIO} | {presence.User.Guid} | {presence.User.Group.Name} | {presence.User.Group.ID} | {presence.LessonNumber} | {presence.IsAttedance}");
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
        _presenceService.GeneratePresence(firstLesson, lastLesson, groupID, date);
        // The confirmation is printed once the call returns; no result from the service is
        // inspected.
        Console.WriteLine($"Присутствие для группы с ID {groupID} на {date}");
    }

    public void GeneratePresenceWeek(int firstLesson, int lastLesson, int groupID, DateOnly date)
    {
        _presenceService.GeneratePresenceWeek(firstLesson, lastLesson, groupID, date);
        Console.WriteLine($"Присутствие для группы {groupID} на неделю с {date}");
    }

    public void IsAttedance(int firstLesson, int lastLesson, DateOnly date, Guid UserGuid)
    {
        // Passes the lesson range, date and user Guid through unchanged; the printed line only
        // echoes these arguments.
        _presenceService.IsAttedance(firstLesson, lastLesson, date, UserGuid);
       
        Console.WriteLine($"Посещение уроков с {firstLesson} по {lastLesson} студентом {UserGuid} от даты {date}");
    }
}
