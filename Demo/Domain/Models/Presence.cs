/*
 * Defines a presence record for one user, date and lesson number, plus request and response shapes
 * that carry dates as strings and lesson ranges as first and last numbers.
 */
namespace Demo.Domain.Models;

public class Presence{
    public required User User { get; set; }
    
    public required DateOnly Date { get; set; }
    
    public required int LessonNumber { get; set; }
    
    /// <summary>
    /// Defaults to true, so a record built without setting it counts as present.
    /// </summary>
    public bool IsAttedance { get; set; } = true;
}

public class PresencePost{
    public required int firstLesson { get; set; }
    
    public required int lastLesson { get; set; }

    public required int groupID { get; set; }
    
    public required String date { get; set; }
}

public class PresenceDeleteByRange{
    public required String start { get; set; }
    
    public required String end { get; set; }
}

public class PresenceUpdate{
    public required int firstLesson { get; set; }
    
    public required int lastLesson { get; set; }

    public required String date { get; set; }
    public required Guid UserGuid { get; set; }
}

public class PresenceRequest{
    public required string start { get; set; }
    
    public required string end { get; set; }
    
    public required int GruopID { get; set; }
    public required Guid userGuid { get; set; }
}


/// <summary>
/// Report shape holding a group name and one entry per presence row.
/// </summary>
public class PresenceGet{
    public required string gruop_name { get; set; }
    public required List<UserForPresence> users { get; set; }
}
