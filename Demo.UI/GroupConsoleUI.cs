/*
 * Console front end for groups: each method passes its arguments to the injected group or user use
 * case and prints the result or a Russian status line to standard output. Only the two services
 * are held, so the methods can be called in any order.
 */
using Demo.Domain.Models;
using Demo.Domain.UseCase;

namespace Demo.UI;

public class GroupConsoleUI
{
    private readonly IGroupUseCase _groupService;
    private readonly IUserUseCase _userService;

    public GroupConsoleUI(IGroupUseCase groupService, IUserUseCase userService)
    {
        _groupService = groupService;
        _userService = userService;
    }

    public void DisplayAllGroups()
    {
        var groups = _groupService.GetAllGroups();
        // The fallback message appears only for null; an empty list prints nothing at all.
        if (groups != null) 
            foreach (var group in groups)
                Console.WriteLine($"{group.ID}|{group.Name}");
        else Console.WriteLine("Групп нету");
    }

    public void DisplayGroupByID(int ID)
    {
        var group = _groupService.GetGroupById(ID);
        if (group is not null)
            Console.WriteLine($"{group.ID}||{group.Name}");
        else
            Console.WriteLine("Группа не найдена");
    }

    public void CreateNewGroup(string Name)
    {
        _groupService.CreateGroup(Name);
        Console.WriteLine($"Создана Группа {Name}");
    }

    public void UpdateGroupName(Group group)
    {
        // Nothing is printed here, unlike the other commands in this class.
        _groupService.UpdateGroup(group);
    }

    public void RemoveGroupByID(int ID)
    {
        _groupService.RemoveGroupByID(ID);
        Console.WriteLine($"Группа с ID {ID} Удалена");
    }
    
    public void DisplayUsersByGroup(int groupID)
    {
        var users = _userService.GetUsersByGroupID(groupID);
        // Null prints the error message; an empty list still prints the header row with no users
        // under it.
        if (users != null)
        {
            Console.WriteLine("Имя"+"\t\t"+"|"+"Guid");
            foreach (var user in users)
            {
                Console.WriteLine($"{user.FIO}  | {user.Guid}");
            }
        }
        else
        {
            Console.WriteLine("Не удалось найти группу или задание ещё не приступало к группе преподователей");
        }
    }
}
