using Demo.Domain.Models;
using Demo.Domain.Services;

namespace Demo.UI;

public class UserConsoleUI
{
    public void DisplayAllUsers()
    {
        var _userService = new UserService();
        var users = _userService.ListAllUser();
        // A null result prints the not-found message; an empty list prints only the header row.
        if (users != null)
        {
            Console.WriteLine($"ID||Guid||Name||Role||EntryYear    ||IsActive||Group");
            foreach (var user in users)
                Console.WriteLine(
                    $"{user.ID}||{user.Guid}||{user.Name}||{user.Role}||{user.EntryYear}||{user.IsActive}||{user.Group}");
        }
        else
        {
            Console.WriteLine("Пользователей не существуют");
        }
    }

    /// <summary>
    /// Writes no confirmation, unlike the group removal screen, so the caller gets no console
    /// feedback.
    /// </summary>
    public void RemoveUserByGuid(Guid guidUser)
    {
        var removeUser = new UserService();
        removeUser.RemoveUserByGuid(guidUser);
    }

    /// <summary>
    /// The whole user object is handed to the service; which fields it matches on and overwrites is
    /// decided there.
    /// </summary>
    public void UpdateUserByGuid(User user)
    {
        var updateUser = new UserService();
        updateUser.UpdateUserByGuid(user);
    }

    public void DisplayUserByGuid(Guid guid)
    {
        var userService = new UserService();
        var user = userService.GetUserFromGuid(guid);
        if (user is not null)
        {
            // Header column spacing matches the list screen so both outputs line up the same way.
            Console.WriteLine($"ID||Guid||Name||Role||EntryYear    ||IsActive||Group");
            Console.WriteLine(
                $"{user.ID}||{user.Guid}||{user.Name}||{user.Role}||{user.EntryYear}||{user.IsActive}||{user.Group}");
        }
        else
        {
            Console.WriteLine("Данные не найдены");
        }
    }
}
