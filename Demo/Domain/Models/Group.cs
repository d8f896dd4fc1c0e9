/*
 * Defines group data shapes for the domain and for request bodies; Group.Parse builds a Group from
 * one line of text.
 */
using System.Text.Json.Serialization;

namespace Demo.Domain.Models;

public class Group{
    public required int ID { get; set; }
    
    public required string Name { get; set; }

    /// <summary>
    /// Splits on single spaces: "3 A1" gives ID 3 and Name "A1". Extra tokens are ignored, and
    /// fewer than two throw.
    /// </summary>
    public static Group Parse(string input){
        var parts = input.Split(" ");
        return new Group()
        {
            ID = Convert.ToInt32(parts[0]),
            Name = parts[1]
        };
    }
}

public class GroupCon{
    public required int ID { get; set; }
    
    public required string Name { get; set; }
    
    public List<User> Users { get; set; } = new List<User>();
}
public class GroupWithUsers{
    public required string GroupName { get; set; }
    public List<UserRequest> Users { get; set; } 
}
public class DeleteGroupsRequest{
    public List<int> GroupIDs { get; set; }
}
