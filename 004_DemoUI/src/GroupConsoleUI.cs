using Demo.Domain.Models;
using Demo.Domain.Services;

namespace Demo.UI;

public class GroupConsoleUI
{
    public void DisplayAllGroups()
    {
        var _groupService = new GroupService();
        var groups = _groupService.GetAll();
        // Null prints the fallback message; an empty list prints nothing at all, not even that
        // message.
        if (groups != null) 
            foreach (var group in groups)
                Console.WriteLine($"{group.ID}|{group.Name}");
        else Console.WriteLine("Групп нету");
    }

    public void DisplayGroupByID(int ID)
    {
        var groupService = new GroupService();
        var group = groupService.GetGroupByID(ID);
        if (group is not null)
            Console.WriteLine($"{group.ID}||{group.Name}");
        else
            Console.WriteLine("Группа не найдена");
    }

    public void CreateNewGroup(string Name)
    {
        var _groupService = new GroupService();
        _groupService.CreateNewGroup(Name);
        // The confirmation is printed unconditionally after the call, so it appears even if the
        // service created nothing.
        Console.WriteLine($"Создана Группа {Name}");
    }

    public void UpdateGroupName(Group group)
    {
        var _groupService = new GroupService();
        // No confirmation is printed here, unlike create and remove.
        _groupService.UpdateGroupName(group);
    }

    public void RemoveGroupByID(int ID)
    {
        var _removeGroup = new GroupService();
        _removeGroup.RemoveGroupByID(ID);
        // Printed regardless of whether a group with this ID existed.
        Console.WriteLine($"Группа с ID {ID} Удалена");
    }
    
    public void DisplayAllBoutGroup(int groupID)
    {
        var _generatePresenceToGroup = new GroupService();
        var groupBout = _generatePresenceToGroup.GetAllBoutGroup(groupID);
        // Only a null result reaches the fallback message; an empty list still prints the header.
        if (groupBout != null)
        {
            // Tab padding is sized for a 36-character Guid so the header roughly aligns with the
            // rows.
            Console.WriteLine("Имя"+"\t\t"+"|"+"Guid"+"\t\t\t\t\t\t\t\t"+"|"+"роль");
            foreach (var bout in groupBout)
            {
                Console.WriteLine($"{bout.Name}  | {bout.Guid} | {bout.Role}");
            }
        }
        else
        {
            Console.WriteLine("Не удалось найти группу или задание ещё не приступало к группе преподователей");
        }
    }
}
