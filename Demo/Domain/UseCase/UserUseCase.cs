/*
 * Turns user and group repository entities into domain models, giving each user its group by
 * matching GroupID to a group ID. Creation hands the user repository an FIO and a group name.
 * Update hands it a group ID, and the removals pass their keys straight through.
 */
using Demo.Data.Repository;
using Demo.Domain.Models;

namespace Demo.Domain.UseCase;

public class UserUseCase : IUserUseCase{
    private readonly IUserRepository _repositoryUserImpl;
    private readonly IGroupRepository _repositoryGroupImpl;

    public UserUseCase(IGroupRepository repositoryGroupImpl, IUserRepository repositoryUserImpl){
        _repositoryGroupImpl = repositoryGroupImpl;
        _repositoryUserImpl = repositoryUserImpl;
    }

    public List<Group> GetAllGroups() =>
        _repositoryGroupImpl.GetAllGroup().Select(it =>
            new Group(){ID = it.ID, Name = it.Name}).ToList();

    /// <summary>
    /// Inner join on GroupID: users whose group ID matches no group are left out, and a group ID
    /// shared by two groups yields the user twice.
    /// </summary>
    public List<User> GetAllUsers() => 
        _repositoryUserImpl.GetAllUser().Join(
            _repositoryGroupImpl.GetAllGroup(),
            user => user.GroupID,
            group => group.ID,
            (user, group) => new User{
                FIO = user.FIO,
                Guid = user.Guid,
                Group = new Group{
                    ID = group.ID,
                    Name = group.Name
                }
            }).ToList();

    /// <summary>
    /// Returns null both for an unknown Guid and for a user whose group is missing.
    /// </summary>
    public User? GetUserByGuid(Guid userGuid){
        var user = _repositoryUserImpl.GetUserByGuid(userGuid);
        if (user == null) return null;

        Group? group = GetAllGroups().FirstOrDefault(it => user.GroupID == it.ID);
        if (group == null) return null;
        return new User(){
            FIO = user.FIO,
            Guid = user.Guid,
            Group = new Group(){
                ID = group.ID,
                Name = group.Name,
            }
        };
    }


    /// <summary>
    /// Throws when the repository gives null or the group ID is unknown. An existing group with no
    /// users gives an empty list.
    /// </summary>
    public List<User> GetUsersByGroupID(int groupID){
        var users = _repositoryUserImpl.GetUsersByGroupID(groupID);
        if (users == null) throw new Exception("bello");

        Group? group = GetAllGroups().FirstOrDefault(it => groupID == it.ID);
        if (group == null) throw new Exception("bello");
        return users.Select(userLocal => new User{
            FIO = userLocal.FIO,
            Guid = userLocal.Guid,
            Group = new Group{
                Name = group.Name,
                ID = group.ID
            }
        }).ToList();
    }
    

    /// <summary>
    /// Only FIO and group name are passed on; the user's Guid and group ID are not used.
    /// </summary>
    public bool CreateUser(User user){
        _repositoryUserImpl.CreateUser(user.FIO, user.Group.Name);
        
        return true;
    }

    /// <summary>
    /// Each line is read with User.Parse and created in the group named on it.
    /// </summary>
    public bool ImportStudents(string path){
        // Reads the whole file first. A line that fails to parse stops the loop, and users from
        // earlier lines stay created. The Guid token must parse even though CreateUser does not
        // pass it on.
        foreach (var line in File.ReadAllLines(path))
            CreateUser(User.Parse(line));

        return true;
    }

    public bool CreateUserUI(string FIO, string GroupName){
        _repositoryUserImpl.CreateUser(FIO, GroupName);
        
        return true;
    }

    public bool RemoveUserByGuid(Guid userGuid){
        return _repositoryUserImpl.RemoveUserByGuid(userGuid);
    }

    public bool RemoveUserByFIOnGroup(string FIO, int groupID)
    {
        return _repositoryUserImpl.RemoveUserByFIOnGroup(FIO, groupID); 
    }

    public User UpdateUser(User user){
        var userLocalEntity = new UserLocalEntity(){
            FIO = user.FIO,
            Guid = user.Guid,
            GroupID = user.Group.ID
        };
        
        var result = _repositoryUserImpl.UpdateUser(userLocalEntity);
        // The first exception covers a null repository result, the second a returned GroupID that
        // matches no group.
        if (result == null){
            throw new Exception("Не удалось обновить пользователя: пользователь не найден.");
        }
        
        var group = GetAllGroups().FirstOrDefault(it => result.GroupID == it.ID);
        if (group == null){
            throw new Exception("Не удалось обновить пользователя: группа не найдена.");
        }
        
        return new User(){
            FIO = result.FIO,
            Guid = result.Guid,
            Group = group
        };
    }
}
