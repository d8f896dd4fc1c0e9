/*
 * Console front end for users: lists all users or one by Guid and forwards updates and removals to
 * the injected user use case. Rows print Guid, FIO and group name joined by double bars, reading
 * each user's Group.
 */
using Demo.Domain.Models;
using Demo.Domain.UseCase;

namespace Demo.UI;

public class UserConsoleUI
{
    private readonly IUserUseCase _userService;

    public UserConsoleUI(IUserUseCase userService)
    {
        _userService = userService;
    }

    public void DisplayAllUsers()
    {
        var users = _userService.GetAllUsers();
        // Only null triggers the message; an empty list prints the header alone.
        if (users != null)
        {
            Console.WriteLine($"Guid||Name||Group");
            foreach (var user in users)
                Console.WriteLine(
                    $"{user.Guid}||{user.FIO}||{user.Group.Name}");
        }
        else
        {
            Console.WriteLine("Пользователей не существуют");
        }
    }

    public void RemoveUserByGuid(Guid guidUser)
    {
        // Removal prints no confirmation.
        _userService.RemoveUserByGuid(guidUser);
    }

    public void UpdateUserByGuid(User user)
    {
        _userService.UpdateUser(user);
    }

    public void DisplayUserByGuid(Guid guid)
    {
        var user = _userService.GetUserByGuid(guid);
        if (user is not null)
        {
            Console.WriteLine($"Guid||Name||Group");
            Console.WriteLine(
                $"{user.Guid}||{user.FIO}||{user.Group.Name}");
        }
        else
        {
            Console.WriteLine("Данные не найдены");
        }
    }
}
