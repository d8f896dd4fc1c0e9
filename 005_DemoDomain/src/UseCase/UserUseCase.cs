/*
 * User operations for callers. Reads map repository user rows to domain User objects with their
 * group, while create and remove calls pass to a new UserRepository each time. Creation works from
 * a full name and a group name, not from IDs.
 */
using Demo.Data.Repository;
using Demo.Domain.Models;

namespace Demo.Domain.UseCase;

public class UserUseCase : IUserUseCase
{
    /// <summary>
    /// Returns null for an unknown Guid.
    /// </summary>
    public User GetUserByGuid(Guid userGuid)
    {
        var res = new UserRepository().GetUserByGuid(userGuid);
        if (res == null) return null;
        
        // res.Group must be loaded by the repository, because its Id and Name are read here.
        var user = new User()
        {
            FIO = res.FIO,
            Group = new Group()
            {
                ID = res.Group.Id,
                Name = res.Group.Name
            },
            Guid = res.Guid
        };
        
        return user;
    }
    
    /// <summary>
    /// This method is not declared in IUserUseCase, so callers holding the interface cannot reach
    /// it. It maps groups the same way as GroupUseCase.GetAllGroups.
    /// </summary>
    public List<Group> GetAllGroups()
    {
        var res = new GroupRepository().GetAllGroups();

        List<Group> result = res.Select(x => new Group()
            {
                ID = x.Id,
                Name = x.Name,
            })
            .ToList();

        return result;
    }
        
    public List<User> GetAllUsers()
    {
        var res = new UserRepository().GetAllUsers();
        
        // GetAllUsers takes the group ID from the user's GroupID column, while GetUsersByGroupID
        // below reads Group.Id. Both need Group loaded for its Name.
        List<User> result = res.Select(x => new User()
        {
            FIO = x.FIO,
            Guid = x.Guid,
            Group = new Group()
            {
                ID = x.GroupID,
                Name = x.Group.Name
            }
        }).ToList();

        return result;
    }
    public List<User> GetUsersByGroupID(int groupID)
    {
        var res = new UserRepository().GetUsersByGroupID(groupID);
        List<User> result = res.Select(x => new User()
        {
            FIO = x.FIO,
            Guid = x.Guid,
            Group = new Group()
            {
                ID = x.Group.Id,
                Name = x.Group.Name
            }
        }).ToList();

        return result;
    }
    public bool CreateUser(User user)
    {
        // Only FIO and the group's name reach the repository; the user's Guid and Group.ID are not
        // passed on.
        var res = new UserRepository().Create(user.FIO, user.Group.Name);
        
        return res;
    }

    public bool CreateUserUI(string FIO, string GroupName)
    {
        // Uses the same repository call as CreateUser, but takes the two strings directly instead
        // of a User.
        var res = new UserRepository().Create(FIO, GroupName);
        
        return res;
    }
    public bool RemoveUserByGuid(Guid userGuid)
    {
        var res = new UserRepository().RemoveUserByGuid(userGuid);
        return res;
    }

    /// <summary>
    /// The lookup and the delete use two separate repository instances. A lookup that finds nothing
    /// returns false.
    /// </summary>
    public bool RemoveUserByFIOnGroup(string FIO, int groupID)
    {
        var res = new UserRepository().GetUserByFIOnGroupID(FIO, groupID);
        if (res == null) return false;
        
        // Deletes by the Guid found in the lookup above, not by name, and returns that delete's
        // result.
        return new UserRepository().RemoveUserByGuid(res.Guid);
    }

    public User UpdateUser(User user)
    {
        // Returns a new User with the same values, but Group is the caller's own instance, not a
        // copy.
        return new User()
        {
            FIO = user.FIO,
            Guid = user.Guid,
            Group = user.Group
        };
    }
}
