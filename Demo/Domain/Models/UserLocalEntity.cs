/*
 * Domain-side user whose equality depends only on Guid, so two entities with different FIO or
 * group still compare equal.
 */
namespace Demo.Domain.Models;

public class UserLocalEntity : IEquatable<UserLocalEntity>
{


    public required string FIO { get; set; } 
    public Guid Guid { get; set; }
    public required int GroupID { get; set; } 


 public bool Equals(UserLocalEntity? other)
    {
        if (other is null)
            return false;

        return Guid.Equals(other.Guid);
    }

}
