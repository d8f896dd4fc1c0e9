/*
 * Defines the user model with its group, request shapes for creating and deleting users, and a
 * flat entry used in presence reports.
 */
using System.Numerics;
using System.Text.Json.Serialization;

namespace Demo.Domain.Models;

public class User{
    public required string FIO { get; set; }
    
    public Guid Guid { get; set; }
    
    public required Group Group { get; set; } 
    
    /// <summary>
    /// Expects at least four space-separated tokens: FIO, Guid, group ID and group name. Tokens
    /// past the fourth are ignored, and fewer than four throw before any parsing.
    /// </summary>
    public static User Parse(string input){
        var parts = input.Split(" ");
        
        if(parts.Length < 4){ 
            throw new FormatException("Input string does not have the expected number of elements.");
        }

        try{
            return new User(){
                FIO = parts[0],
                Guid = Guid.Parse(parts[1]),
                Group = new Group(){
                    ID = Convert.ToInt32(parts[2]),
                    Name = parts[3]
                }
            };
        } catch (FormatException ex){
            // A bad Guid or group ID is logged and rethrown unchanged. An out-of-range ID raises
            // OverflowException, which this catch does not handle.
            Console.WriteLine("Error parsing input: " + ex.Message);
            throw;
        }
    }
}

public class UserRequest{
    public required string FIO { get; set; }
    
    public required Group Group { get; set; }
}

public class DeleteUsersRequest{
    public List<Guid> UsersGuid { get; set; }
}

public class UserForPresence{
    
    public required string FIO { get; set; }
    public required int lesson_number { get; set; }
    public required DateOnly date { get; set; }
    public required bool isAttendance { get; set; }


}
