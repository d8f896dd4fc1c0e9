/*
 * Runs a read-and-dispatch loop. Each pass prints the numbered menu, reads one trimmed line and
 * maps it to a single call on the group, student, attendance or admin screen. The call's arguments
 * are read one line per prompt through Read, ReadInt and ReadDate. Any exception from parsing or
 * from a screen lands in one catch that prints its message and redraws the menu, so a bad entry
 * costs only that entry.
 */
using Demo.Domain.Models;

namespace Demo.UI;

/// <summary>
/// Console main menu: reads the choice and its parameters from standard input and calls the
/// screens, until 0 or the end of input.
/// </summary>
public class MainMenuUI
{
    /// <summary>
    /// Screens that the menu entries delegate to; only the constructor assigns them.
    /// </summary>
    private readonly GroupConsoleUI _groupConsoleUI;
    private readonly UserConsoleUI _userConsoleUI;
    private readonly PresenceConsoleUI _presenceConsoleUI;
    private readonly AdminConsoleUI _adminConsoleUI;

    public MainMenuUI(GroupConsoleUI groupConsoleUI, UserConsoleUI userConsoleUI,
        PresenceConsoleUI presenceConsoleUI, AdminConsoleUI adminConsoleUI)
    {
        _groupConsoleUI = groupConsoleUI;
        _userConsoleUI = userConsoleUI;
        _presenceConsoleUI = presenceConsoleUI;
        _adminConsoleUI = adminConsoleUI;
    }

    public void DisplayMenu()
    {
        while (true)
        {
            Console.WriteLine("""
                === Главное меню ===
                1. Показать все группы
                2. Показать группу по ID
                3. Создать группу
                4. Переименовать группу
                5. Удалить группу
                6. Показать студентов группы
                7. Показать всех студентов
                8. Показать студента по Guid
                9. Обновить студента
                10. Удалить студента
                11. Посещаемость группы
                12. Посещаемость группы за дату
                13. Сгенерировать посещаемость на день
                14. Сгенерировать посещаемость на неделю
                15. Отметить отсутствие
                16. Выгрузить посещаемость группы в Excel
                0. Выход
                """);
            // ReadLine gives null at end of input, which ends the menu just as 0 does; Trim lets "
            // 3 " still match case "3".
            var choice = Console.ReadLine()?.Trim();
            if (choice == null || choice == "0") return;

            // Arguments are read inside the try, so a value that fails to parse, such as "abc" for
            // a group ID, drops the whole entry before its screen is called.
            try
            {
                switch (choice)
                {
                    case "1": _groupConsoleUI.DisplayAllGroups(); break;
                    case "2": _groupConsoleUI.DisplayGroupByID(ReadInt("ID группы: ")); break;
                    case "3": _groupConsoleUI.CreateNewGroup(Read("Название группы: ")); break;
                    case "4": _groupConsoleUI.UpdateGroupName(Group.Parse(Read("ID и новое название группы: "))); break;
                    case "5": _groupConsoleUI.RemoveGroupByID(ReadInt("ID группы: ")); break;
                    case "6": _groupConsoleUI.DisplayUsersByGroup(ReadInt("ID группы: ")); break;
                    case "7": _userConsoleUI.DisplayAllUsers(); break;
                    case "8": _userConsoleUI.DisplayUserByGuid(Guid.Parse(Read("Guid студента: "))); break;
                    case "9": _userConsoleUI.UpdateUserByGuid(User.Parse(Read("ФИО Guid ID_группы Название_группы: "))); break;
                    case "10": _userConsoleUI.RemoveUserByGuid(Guid.Parse(Read("Guid студента: "))); break;
                    case "11": _presenceConsoleUI.DisplayPresenceByGroup(ReadInt("ID группы: ")); break;
                    case "12": _presenceConsoleUI.DisplayPresenceByGroupByTime(ReadInt("ID группы: "), ReadDate()); break;
                    // C# evaluates arguments left to right, so the prompts come in parameter
                    // order: first lesson, last lesson, group ID, then date.
                    case "13": _presenceConsoleUI.GeneratePresence(ReadInt("Первый урок: "), ReadInt("Последний урок: "), ReadInt("ID группы: "), ReadDate()); break;
                    case "14": _presenceConsoleUI.GeneratePresenceWeek(ReadInt("Первый урок: "), ReadInt("Последний урок: "), ReadInt("ID группы: "), ReadDate()); break;
                    // Unlike 13 and 14, this entry takes no group ID and asks for the date before
                    // the student Guid.
                    case "15": _presenceConsoleUI.IsAttedance(ReadInt("Первый урок: "), ReadInt("Последний урок: "), ReadDate(), Guid.Parse(Read("Guid студента: "))); break;
                    case "16": _adminConsoleUI.ExcelExport(ReadInt("ID группы: ")); break;
                    default: Console.WriteLine("Нет такого пункта меню"); break;
                }
            }
            catch (Exception ex)
            {
                // Only the message is shown, and the loop then redraws the menu; the console tests
                // expect the menu header right after this line.
                Console.WriteLine($"Ошибка: {ex.Message}");
            }
        }
    }

    private static string Read(string prompt)
    {
        Console.Write(prompt);
        // At end of input this yields an empty string, which the parse helpers reject; the catch
        // reports that, and the next ReadLine returns null, which ends the menu.
        return Console.ReadLine() ?? "";
    }

    /// <summary>
    /// int.Parse throws FormatException on empty or non-numeric text and OverflowException beyond
    /// the int range.
    /// </summary>
    private static int ReadInt(string prompt) => int.Parse(Read(prompt));

    private static DateOnly ReadDate() => DateOnly.Parse(Read("Дата (ГГГГ-ММ-ДД): "));
}
