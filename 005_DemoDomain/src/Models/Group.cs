/*
 * Domain group shapes: Group holds an ID and a name and can be built from newline-separated text.
 * GroupCon adds the group's users, and GroupWithUsers and DeleteGroupsRequest carry request data.
 */
using System.Text.Json.Serialization;

namespace Demo.Domain.Models;

public class Group
{
    public required int ID { get; set; }
    public required string Name { get; set; }
    
    public static Group Parse(string input)
    {
        // Expects the ID on the first line and the name on the second, so "3\nA" gives ID 3 and
        // name "A". Later lines are ignored, a missing second line throws
        // IndexOutOfRangeException, and a non-numeric ID throws FormatException.
        var parts = input.Split('\n');
            
        return new Group()
        {
            ID = Int32.Parse(parts[0]),
            Name = parts[1]
        };
    }
}

public class GroupCon
{
    public required int ID { get; set; }
    public required string Name { get; set; }
    public List<User> Users { get; set; }
}

public class GroupWithUsers
{
    public required string GroupName { get; set; }
    public List<UserRequest> Users { get; set; }
}

public class DeleteGroupsRequest
{
    public List<int> GroupIDs { get; set; }
}
