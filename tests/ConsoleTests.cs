/*
 * Runs the built console program as a child process, feeds it a script of lines on standard input
 * and asserts on everything it printed. Some tests also check the database through the
 * DatabaseTest use cases. A script is menu choices, each followed by the answers to that entry's
 * prompts in prompt order. Closing standard input makes the menu see end of input, so a script
 * need not end with 0.
 */
using System.Diagnostics;

namespace Presence.Tests;

/// <summary>The console program as its users run it: the built program with its input piped.</summary>
public class ConsoleTests : DatabaseTest
{
    private static string Run(string[] input, string? workingDirectory = null)
    {
        // The program's assembly is expected beside the test assembly; the working directory
        // defaults to temp, so any file it writes lands there unless a test passes its own.
        var start = new ProcessStartInfo("dotnet", [Path.Combine(AppContext.BaseDirectory, "Demo.UI.dll")])
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = workingDirectory ?? Path.GetTempPath(),
        };
        using var process = Process.Start(start)!;
        process.StandardInput.Write(string.Join("\n", input) + "\n");
        // Closing the input after the last line is what lets the menu loop exit on end of input.
        process.StandardInput.Close();
        // Output is read to the end before waiting, so the child cannot stall on a full output
        // pipe; the wait allows 60 seconds.
        var output = process.StandardOutput.ReadToEnd();
        Assert.True(process.WaitForExit(60_000));
        return output;
    }

    [Fact]
    public void GroupEntries()
    {
        // Creates group 1 and group 2, since the base truncation restarts identities, then lists
        // them, renames group 1 from the "1 IP-31" line, shows group 1 and deletes group 2.
        var output = Run(["3", "IP-21", "3", "IP-22", "1", "4", "1 IP-31", "2", "1", "5", "2"]);

        Assert.Contains("Создана Группа IP-21", output);
        Assert.Contains("1|IP-21\n2|IP-22", output);
        Assert.Contains("1||IP-31", output);
        Assert.Contains("Группа с ID 2 Удалена", output);
        Assert.Equal("IP-31", Assert.Single(UseCases().Groups.GetAllGroups()).Name);
    }

    [Fact]
    public void StudentEntries()
    {
        var id = Seed("IP-21", "Ivanov", "Petrov");
        var users = UseCases().Users.GetUsersByGroupID(id);
        var (ivanov, petrov) = (users.Single(u => u.FIO == "Ivanov").Guid, users.Single(u => u.FIO == "Petrov").Guid);

        // Shows the group, updates the first student to a new name in the same group, shows that
        // student, removes the second student and lists all students.
        var output = Run(["6", $"{id}", "9", $"Smirnov {ivanov} {id} IP-21", "8", $"{ivanov}", "10", $"{petrov}", "7"]);

        Assert.Contains($"Petrov  | {petrov}", output);
        Assert.Contains($"{ivanov}||Smirnov||IP-21", output);
        Assert.DoesNotContain($"{petrov}||", output);
        Assert.Null(UseCases().Users.GetUserByGuid(petrov));
    }

    [Fact]
    public void AttendanceEntriesAndAMistypedId()
    {
        var id = Seed("IP-21", "Ivanov");
        var ivanov = UseCases().Users.GetUsersByGroupID(id)[0].Guid;

        // The "abc" answer to entry 11 fails to parse. Then a day of lessons 1 and 2 and a week of
        // lesson 1 are generated, and lesson 2 is marked absent.
        var output = Run(["11", "abc", "13", "1", "2", $"{id}", "2026-12-14", "14", "1", "1", $"{id}", "2026-12-21",
            "15", "2", "2", "2026-12-14", $"{ivanov}", "12", $"{id}", "2026-12-14", "11", $"{id}"]);

        Assert.Contains("Ошибка: The input string 'abc' was not in a correct format.\n=== Главное меню ===", output);
        Assert.Contains($"Ivanov | {ivanov} | IP-21 | {id} | 2 | False", output);
        // Two rows from the day plus seven from the week make the 9 asserted here.
        Assert.Equal(9, UseCases().Presence.GetPresenceByGroup(id).Count);
    }

    [Fact]
    public void ExcelExportEntryWritesTheFile()
    {
        var id = Seed("IP-21", "Ivanov");
        var directory = Directory.CreateTempSubdirectory().FullName;

        // Generates one row, exports it, and exits with 0; the export file is named relative to
        // the given working directory.
        var output = Run(["13", "1", "1", $"{id}", "2026-12-14", "16", $"{id}", "0"], directory);

        Assert.Contains(Path.Combine(directory, $"gruop_{id}.xlsx"), output);
        Assert.True(File.Exists(Path.Combine(directory, $"gruop_{id}.xlsx")));
    }
}
