/*
 * Tests the use cases directly against the database, one class each for groups, students,
 * attendance and admin. A test seeds through Seed, acts through one UseCases set, and often checks
 * through a second fresh set, so results are read back through a new context. Besides counts and
 * names, the tests pin which calls return false or null, which throw and with what exact type, for
 * unknown IDs and Guids. Attendance counts follow from lessons times students times days, traced
 * case by case below.
 */
using ClosedXML.Excel;
using Demo.Domain.Models;

namespace Presence.Tests;

public class GroupUseCaseTests : DatabaseTest
{
    [Fact]
    public void CreatesListsGetsAndRenamesGroups()
    {
        var (groups, _, _, _) = UseCases();
        groups.CreateGroup("IP-21");
        // After the base truncation, the new group is the only one, so Single finds it.
        var id = groups.GetAllGroups().Single().ID;

        groups.UpdateGroup(new Group { ID = id, Name = "IP-22" });

        Assert.Equal("IP-22", UseCases().Groups.GetGroupById(id).Name);
    }

    [Fact]
    public void UnknownGroupIdThrowsOrReturnsFalse()
    {
        var (groups, users, _, _) = UseCases();
        // Assert.Throws matches the exact type, so an unknown group ID must raise Exception
        // itself, not a subclass.
        Assert.Throws<Exception>(() => groups.GetGroupById(42));
        Assert.Throws<Exception>(() => groups.UpdateGroup(new Group { ID = 42, Name = "X" }));
        Assert.Throws<Exception>(() => users.GetUsersByGroupID(42));
        // Removing an unknown group reports false instead of throwing.
        Assert.False(groups.RemoveGroupByID(42));
    }

    [Fact]
    public void RemovingGroupRemovesItsStudentsAndTheirAttendance()
    {
        var id = Seed("IP-21", "Ivanov", "Petrov");
        var other = Seed("IP-22", "Sidorov");
        var (groups, users, presence, _) = UseCases();
        // Lessons 1 and 2 for two students give 4 rows in the first group and 2 in the other.
        presence.GeneratePresence(1, 2, id, new DateOnly(2026, 12, 14));
        presence.GeneratePresence(1, 2, other, new DateOnly(2026, 12, 14));

        Assert.True(groups.RemoveGroupByID(id));

        var fresh = UseCases();
        Assert.Equal("Sidorov", Assert.Single(fresh.Users.GetAllUsers()).FIO);
        Assert.All(fresh.Presence.GetPresenceByGroup(other), p => Assert.Equal("Sidorov", p.User.FIO));
        // Only the other group's 2 rows remain, counted through a new context.
        Assert.Equal(2, new Demo.Data.RemoteData.RemoteDataBase.RemoteDatabaseContext().PresenceDaos.Count());
    }

    [Fact]
    public void ListsGroupsWithTheirStudents()
    {
        Seed("IP-21", "Ivanov", "Petrov");
        Seed("IP-22");

        var result = UseCases().Groups.GetAllGroupsWithUsers();

        Assert.Equal(["Ivanov", "Petrov"], result.Single(g => g.Name == "IP-21").Users.Select(u => u.FIO).Order());
        // A group with no students is still listed, with an empty Users list.
        Assert.Empty(result.Single(g => g.Name == "IP-22").Users);
    }
}

public class UserUseCaseTests : DatabaseTest
{
    [Fact]
    public void CreatesStudentsInTheNamedGroupAndFindsThem()
    {
        var id = Seed("IP-21");
        Seed("IP-22", "Sidorov");
        var (_, users, _, _) = UseCases();

        // The group is given by name only, with ID 0; the assertion below expects the student in
        // the group of that name.
        users.CreateUser(new User { FIO = "Ivanov", Group = new Group { ID = 0, Name = "IP-21" } });
        users.CreateUserUI("Petrov", "IP-21");

        var inGroup = users.GetUsersByGroupID(id);
        Assert.Equal(["Ivanov", "Petrov"], inGroup.Select(u => u.FIO).Order());
        // Two new students plus the one seeded in the other group make 3.
        Assert.Equal(3, users.GetAllUsers().Count);
        var found = users.GetUserByGuid(inGroup[0].Guid);
        Assert.Equal((inGroup[0].FIO, "IP-21"), (found!.FIO, found.Group.Name));
    }

    [Fact]
    public void UnknownGuidOrGroupNameGivesNullFalseOrThrows()
    {
        Seed("IP-21");
        var (_, users, _, _) = UseCases();
        Assert.Null(users.GetUserByGuid(Guid.NewGuid()));
        Assert.False(users.RemoveUserByGuid(Guid.NewGuid()));
        // Updating an unknown Guid must throw exactly Exception.
        Assert.Throws<Exception>(() => users.UpdateUser(new User { FIO = "X", Guid = Guid.NewGuid(), Group = new Group { ID = 1, Name = "IP-21" } }));
        // An unknown group name must throw exactly NullReferenceException.
        Assert.Throws<NullReferenceException>(() => users.CreateUserUI("X", "no such group"));
    }

    [Fact]
    public void UpdatesStudentNameAndGroup()
    {
        var first = Seed("IP-21", "Ivanov");
        var second = Seed("IP-22");
        var (_, users, _, _) = UseCases();
        var guid = users.GetUsersByGroupID(first).Single().Guid;

        // One update changes both the name and the group by pointing Group at the second group's
        // ID.
        users.UpdateUser(new User { FIO = "Smirnov", Guid = guid, Group = new Group { ID = second, Name = "IP-22" } });

        var stored = UseCases().Users.GetUserByGuid(guid)!;
        Assert.Equal(("Smirnov", "IP-22"), (stored.FIO, stored.Group.Name));
    }

    [Fact]
    public void RemovesStudentsByGuidByFioInGroupAndByGroup()
    {
        var id = Seed("IP-21", "Ivanov", "Petrov", "Sidorov");
        var other = Seed("IP-22", "Ivanov");
        var (groups, users, _, _) = UseCases();

        Assert.True(users.RemoveUserByGuid(users.GetUsersByGroupID(id).First(u => u.FIO == "Petrov").Guid));
        // Removes by name within a group, so the namesake seeded in the other group stays.
        Assert.True(users.RemoveUserByFIOnGroup("Ivanov", id));
        // No student of that name is in the other group, so nothing is removed and the call
        // reports false.
        Assert.False(users.RemoveUserByFIOnGroup("Petrov", other));
        Assert.Equal("Sidorov", Assert.Single(users.GetUsersByGroupID(id)).FIO);
        Assert.Single(users.GetUsersByGroupID(other));

        // Removing a group's students goes through the group use case and leaves the group itself.
        Assert.True(groups.RemoveUsersByGroup(other));
        Assert.Empty(UseCases().Users.GetUsersByGroupID(other));
    }

    [Fact]
    public void ImportsStudentsFromFile()
    {
        var id = Seed("IP-21");
        var path = Path.GetTempFileName();
        // Each line gives a name, a new Guid, the group ID and the group name, space-separated.
        File.WriteAllLines(path, [$"Ivanov {Guid.NewGuid()} {id} IP-21", $"Petrov {Guid.NewGuid()} {id} IP-21"]);
        var (_, users, _, _) = UseCases();

        users.ImportStudents(path);

        Assert.Equal(["Ivanov", "Petrov"], users.GetUsersByGroupID(id).Select(u => u.FIO).Order());
        File.WriteAllLines(path, ["Ivanov only-three-words"]);
        // A line with only two space-separated tokens must make the import throw FormatException.
        Assert.Throws<FormatException>(() => users.ImportStudents(path));
    }
}

public class PresenceUseCaseTests : DatabaseTest
{
    /// <summary>
    /// Fixed start date shared by the attendance tests; later dates are offsets from it.
    /// </summary>
    private static readonly DateOnly Monday = new(2026, 12, 14);

    [Fact]
    public void GeneratesDayAndReadsByGroupDateAndStudent()
    {
        var id = Seed("IP-21", "Ivanov", "Petrov");
        Seed("IP-22", "Sidorov");
        var (_, users, presence, _) = UseCases();

        // Three lessons for two students give 6 rows, and one lesson the next day adds 2: 8 for
        // the group and 4 for each student, with the other group's student counted nowhere.
        presence.GeneratePresence(1, 3, id, Monday);
        presence.GeneratePresence(1, 1, id, Monday.AddDays(1));

        Assert.Equal(8, presence.GetPresenceByGroup(id).Count);
        var day = presence.GetPresenceByGroupByTime(id, Monday);
        Assert.Equal(6, day.Count);
        // Generated rows start as attended and carry the student's group.
        Assert.All(day, p => Assert.True(p.IsAttedance && p.Date == Monday && p.User.Group.Name == "IP-21"));
        var ivanov = users.GetUsersByGroupID(id).Single(u => u.FIO == "Ivanov").Guid;
        Assert.Equal(4, presence.GetPresenceByUser(ivanov).Count);
    }

    [Fact]
    public void GeneratesConsecutiveWeeksFromTheDate()
    {
        var id = Seed("IP-21", "Ivanov");
        var (_, _, presence, _) = UseCases();

        // Each week call fills 7 consecutive days from its date, so two calls a week apart give 14
        // distinct dates.
        presence.GeneratePresenceWeek(1, 2, id, Monday);
        presence.GeneratePresenceWeek(1, 2, id, Monday.AddDays(7));

        var dates = presence.GetPresenceByGroup(id).Select(p => p.Date).Distinct().Order().ToList();
        Assert.Equal(Enumerable.Range(0, 14).Select(Monday.AddDays), dates);
    }

    [Fact]
    public void GeneratingForUnknownGroupThrows()
    {
        // An unknown group makes generation throw exactly InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => UseCases().Presence.GeneratePresence(1, 2, 42, Monday));
    }

    [Fact]
    public void MarksLessonRangeAbsentAndListsAbsences()
    {
        var id = Seed("IP-21", "Ivanov", "Petrov");
        var (_, users, presence, _) = UseCases();
        // Four lessons for two students make 8 rows; marking lessons 2 and 3 leaves exactly those
        // 2 absences, both for the one marked student.
        presence.GeneratePresence(1, 4, id, Monday);
        var ivanov = users.GetUsersByGroupID(id).Single(u => u.FIO == "Ivanov").Guid;

        Assert.True(presence.IsAttedance(2, 3, Monday, ivanov));

        var fresh = UseCases().Presence;
        Assert.Equal([2, 3], fresh.GetFalsePresenceByGroup(id).Select(p => p.LessonNumber).Order());
        Assert.All(fresh.GetFalsePresenceByUser(ivanov), p => Assert.Equal("Ivanov", p.User.FIO));
        Assert.Equal(2, fresh.GetFalsePresenceByUser(ivanov).Count);
    }

    [Fact]
    public void ReportFiltersByDateRangeAndStudent()
    {
        var id = Seed("IP-21", "Ivanov", "Petrov");
        var (_, users, presence, _) = UseCases();
        presence.GeneratePresence(1, 1, id, Monday);
        presence.GeneratePresence(1, 1, id, Monday.AddDays(2));
        var petrov = users.GetUsersByGroupID(id).Single(u => u.FIO == "Petrov").Guid;

        // Two dates for two students give 4 rows. Each filter below keeps one date's 2 rows, and
        // adding the student filter keeps 1.
        var all = presence.GetPresencebyAll(id);
        Assert.Equal(("IP-21", 4), (all.gruop_name, all.users.Count));
        Assert.Equal(2, presence.GetPresencebyAll(id, Monday, Monday).users.Count);
        Assert.Equal(2, presence.GetPresencebyAll(id, Monday.AddDays(1), null).users.Count);
        Assert.Equal(2, presence.GetPresencebyAll(id, null, Monday).users.Count);
        var one = presence.GetPresencebyAll(id, Monday.AddDays(1), Monday.AddDays(2), petrov);
        Assert.Equal(("Petrov", Monday.AddDays(2)), (Assert.Single(one.users).FIO, one.users[0].date));
        // An unknown group yields an empty report rather than an exception.
        Assert.Empty(presence.GetPresencebyAll(42).users);
    }

    [Fact]
    public void DeletesAttendanceAllByGroupByStudentAndByRange()
    {
        var id = Seed("IP-21", "Ivanov", "Petrov");
        var other = Seed("IP-22", "Sidorov");
        var (_, users, presence, _) = UseCases();
        // One lesson on two dates gives 4 rows for the first group and 2 for the other.
        foreach (var group in new[] { id, other })
        {
            presence.GeneratePresence(1, 1, group, Monday);
            presence.GeneratePresence(1, 1, group, Monday.AddDays(3));
        }
        var ivanov = users.GetUsersByGroupID(id).Single(u => u.FIO == "Ivanov").Guid;

        // Removes the first student's 2 rows and keeps the second student's 2.
        Assert.True(presence.DeletePresenceByUser(ivanov));
        Assert.Equal(["Petrov", "Petrov"], presence.GetPresenceByGroup(id).Select(p => p.User.FIO));
        // The range delete spans groups, so the other group keeps only its first-date row.
        Assert.True(presence.DeletePresenceByRange(Monday.AddDays(3), Monday.AddDays(3)));
        Assert.Equal([Monday], presence.GetPresenceByGroup(other).Select(p => p.Date));
        Assert.True(presence.DeletePresenceByGroup(id));
        // Each repeated delete finds nothing and reports false.
        Assert.False(presence.DeletePresenceByGroup(id));
        Assert.Single(presence.GetPresenceByGroup(other));
        Assert.True(presence.DeletePresence());
        Assert.False(presence.DeletePresence());
    }
}

public class AdminUseCaseTests : DatabaseTest
{
    [Fact]
    public void ReadsAttendanceByGroupAndStudent()
    {
        var id = Seed("IP-21", "Ivanov", "Petrov");
        var (_, users, presence, admin) = UseCases();
        // Two lessons for two students give 4 rows for the group and 2 for each student.
        presence.GeneratePresence(1, 2, id, new DateOnly(2026, 12, 14));
        var ivanov = users.GetUsersByGroupID(id).Single(u => u.FIO == "Ivanov").Guid;

        Assert.Equal(4, admin.GetPresenceByGroup(id).Count);
        Assert.All(admin.GetPresenceByUser(ivanov), p => Assert.Equal(("Ivanov", "IP-21"), (p.User.FIO, p.User.Group.Name)));
        Assert.Equal(2, admin.GetPresenceByUser(ivanov).Count);
    }

    [Fact]
    public void ExportsGroupAttendanceToExcel()
    {
        var id = Seed("IP-21", "Ivanov");
        var (_, users, presence, admin) = UseCases();
        presence.GeneratePresence(1, 2, id, new DateOnly(2026, 12, 14));
        // Marks lesson 2 absent, so the export should show lesson 1 present and lesson 2 absent.
        presence.IsAttedance(2, 2, new DateOnly(2026, 12, 14), users.GetUsersByGroupID(id)[0].Guid);

        // The workbook is written under a relative name, so it lands in the test's working
        // directory, where the next line opens it.
        Assert.True(admin.ExcelExport(id));

        using var workbook = new XLWorkbook($"gruop_{id}.xlsx");
        var sheet = workbook.Worksheet(1);
        // The sheet is named after the group ID, and the first row carries the date in
        // day.month.two-digit-year form.
        Assert.Equal(id.ToString(), sheet.Name);
        Assert.Equal("14.12.26", sheet.Cell(1, 2).GetString());
        // Row 3 holds the student's name, then the localized true and false words for lessons 1
        // and 2, then "-" in column 4.
        Assert.Equal(("Ivanov", "Истина", "Ложь", "-"),
            (sheet.Cell(3, 1).GetString(), sheet.Cell(3, 2).GetString(), sheet.Cell(3, 3).GetString(), sheet.Cell(3, 4).GetString()));
    }
}
