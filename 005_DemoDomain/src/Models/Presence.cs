/*
 * Presence is one lesson record for a user on a date, with an attendance flag. The other classes
 * are request and response shapes that carry lesson ranges, group and user ids, and dates held as
 * strings rather than DateOnly.
 */
using System.Reflection.Metadata;

namespace Demo.Domain.Models;

public class Presence
{
    public required User User { get; set; }
    public bool IsAttedance { get; set; }
    public required DateOnly Date { get; set; }
    public required int LessonNumber { get; set; }
}

public class PresencePost
{
    /// <summary>
    /// Первое занятие
    /// </summary>
    public required int firstLesson { get; set; }
    
    /// <summary>
    /// Последнее занятие
    /// </summary>
    public required int lastLesson { get; set; }
    public required int groupID { get; set; }
    public required string date { get; set; }
}

public class PresenceDeleteByRange
{
    /// <summary>
    /// Both range bounds arrive as text and nothing in this class parses or orders them.
    /// </summary>
    public required string start { get; set; }
    public required string end { get; set; }
}

public class PresenceUpdate
{
    /// <summary>
    /// Первое занятие
    /// </summary>
    public required int firstLesson { get; set; }
    
    /// <summary>
    /// Последнее занятие
    /// </summary>
    public required int lastLesson { get; set; }
    public required string date { get; set; }
    public required Guid UserGuid { get; set; }
    
}

public class PresenceRequest
{
    public required string start { get; set; }
    public required string end { get; set; }
    public required int GruopID { get; set; }
    public required Guid userGuid { get; set; }
}

/// <summary>
/// PresenceUseCase.GetPresencebyAll fills this with one group name and a flat list of per-lesson
/// rows.
/// </summary>
public class PresenceGet
{
    public required string gruop_name { get; set; }
    public required List<UserForPresence> users { get; set; }
}

/// <summary>
/// There is one instance per stored lesson record, not per person, so the same FIO repeats once for
/// each lesson and date.
/// </summary>
public class UserForPresence
{
    public required string FIO { get; set; }
    public required int lesson_number { get; set; }
    public required DateOnly date { get; set; }
    public required bool isAttendance { get; set; }
}
