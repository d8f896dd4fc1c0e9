/*
 * Group operations for callers. Reads map repository group rows to domain Group or GroupCon, while
 * create and delete calls pass straight to a new GroupRepository each time.
 */
using Demo.Data.Repository;
using Demo.Domain.Models;


namespace Demo.Domain.UseCase;

public class GroupUseCase: IGroupUseCase
{
    public List<Group> GetAllGroups()
    {
        var res = new GroupRepository()
            .GetAllGroups()
            .Select(x => new Group()
            {
                ID = x.Id,
                Name = x.Name
            })
            .ToList();
        
        return res;
    }

    public Group GetGroupById(int groupID)
    {
        var res = new GroupRepository()
            .GetGroupById(groupID);
        // An unknown ID throws a plain Exception with a Russian not-found message; callers get no
        // null result.
        if (res == null) throw new Exception("Группа не найдена.");
        var group = new Group()
        {
            ID = res.Id,
            Name = res.Name
        }; 
        
        return group;
    }
    public List<GroupCon> GetAllGroupsWithUsers()
    {
        // After the group read, each group triggers its own UserRepository lookup, so N groups
        // mean N user lookups. A group with no users gets an empty list.
        var res = new GroupRepository()
            .GetAllGroupsWithUsers()
            .Select(x => new GroupCon()
            {
                ID = x.ID,
                Name = x.Name,
                Users = new UserRepository()
                    .GetUsersByGroupID(x.ID)
                    .Select(x => new User()
                    {
                        FIO = x.FIO,
                        Guid = x.Guid,
                        Group = new Group()
                        {
                            ID = x.GroupID,
                            Name = x.Group.Name
                        }
                    })
                    .ToList()

            })
            .ToList();
		 
        return res;
    }

    public bool CreateGroup(string Name)
    {
        var repGroup = new GroupRepository();
        
        return repGroup.Create(Name);
    }

    public Group UpdateGroup(Group group)
    {
        return new Group()
        {
            ID = group.ID,
            Name = group.Name
        };
    }

    public bool RemoveGroupByID(int groupID)
    {
        // The deletion rules and the boolean result come entirely from
        // GroupRepository.RemoveGroupByID; this layer adds no checks.
        return new GroupRepository().RemoveGroupByID(groupID);
    }

    // Удалить присутствия удаляемой группы - не будет, т.к. при удалении группы - проверка на защиту от удаления,
    // если есть пользователи ссылающиеся на группу или присутствия, связанные с пользователями из группы.
    public bool RemoveUsersByGroup(int groupID)
    {
        return new GroupRepository().RemoveUsersByGroup(groupID);
    }
}
