/*
 * User is a person with a full name, a Guid and a group. UserRequest and DeleteUsersRequest are
 * request shapes built on it.
 */
using System.Text.Json.Serialization;

namespace Demo.Domain.Models;

public class User
{
    public required string FIO { get; set; }
    public Guid Guid { get; set; }
    public required Group Group { get; set; }

    public static User Parse(string input)
    {
        // Four lines in order: name, Guid, group ID, group name. A missing line, a bad Guid or a
        // non-numeric ID throws.
        var parts = input.Split('\n');
        
        return new User()
        {
            FIO = parts[0],
            Guid = Guid.Parse(parts[1]),
            Group = new Group()
            {
                ID = Int32.Parse(parts[2]),
                Name = parts[3]
            }
        };
    }
}

public class UserRequest
{
    public required string FIO { get; set; }
    public required Group Group { get; set; }
}

public class DeleteUsersRequest
{
    public List<Guid> UsersGuid { get; set; }
}
