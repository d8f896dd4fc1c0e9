/*
 * Builds the desktop app's service container with AddCommonService and publishes it through
 * App.ServiceProvider. The tests then drive the group page, its commands and the router against
 * the database without opening a window. Loads finish asynchronously, so tests poll with WaitFor
 * until the observable collections reach an expected count before acting. SlowUserUseCase blocks
 * one group's student query on a gate, so a test can make an earlier group pick finish after a
 * later one. Awaiting a command's Execute relies on System.Reactive.Linq, which makes an
 * observable awaitable until it completes.
 */
using System.Reactive.Linq;
using Demo.Data.RemoteData.RemoteDataBase;
using Demo.Data.Repository;
using Demo.Domain.Models;
using Demo.Domain.UseCase;
using Microsoft.Extensions.DependencyInjection;
using Presence.Desktop;
using Presence.Desktop.DI;
using Presence.Desktop.ViewModels;
using ReactiveUI;

namespace Presence.Tests;

/// <summary>The desktop view models through the app's own container, with no window.</summary>
public class DesktopTests : DatabaseTest
{
    /// <summary>
    /// Built once per test instance and shared with the app through App.ServiceProvider.
    /// </summary>
    private readonly ServiceProvider _provider;

    public DesktopTests()
    {
        var services = new ServiceCollection();
        services.AddCommonService();
        _provider = services.BuildServiceProvider();
        // App sets this at start; StartViewModel resolves its pages through it.
        typeof(App).GetProperty(nameof(App.ServiceProvider))!.SetValue(null, _provider);
    }

    private static void WaitFor(Func<bool> condition)
    {
        // Checks up to 100 times, 50 ms apart, about 5 seconds in all; the final assert
        // re-evaluates, so a condition met after the last sleep still passes.
        for (var i = 0; i < 100 && !condition(); i++) Thread.Sleep(50);
        Assert.True(condition());
    }

    private GroupViewModel GroupPageOn(int groupId)
    {
        // The page is expected to start loading groups by itself once resolved; the selection is
        // set only after they arrive.
        var page = _provider.GetRequiredService<GroupViewModel>();
        WaitFor(() => page.Groups.Count > 0);
        // Single throws if the group is not listed, which fails the test early; setting the
        // selection starts that group's student load.
        page.SelectedGroupItem = page.Groups.Single(g => g.Id == groupId);
        return page;
    }

    [Fact]
    public void GroupPageLoadsGroupsAndTheChosenGroupsStudents()
    {
        var id = Seed("IP-21", "Ivanov", "Petrov");
        Seed("IP-22", "Sidorov");

        var page = GroupPageOn(id);

        Assert.Equal(["IP-21", "IP-22"], page.Groups.Select(g => g.Name).Order());
        WaitFor(() => page.Users.Count == 2);
        Assert.Equal(["Ivanov", "Petrov"], page.Users.Select(u => u.Name).Order());
    }

    [Fact]
    public void ImportThenReloadAddsTheFilesStudents()
    {
        var id = Seed("IP-21", "Ivanov");
        var path = Path.GetTempFileName();
        // Each line gives a name, a Guid, the group ID and the group name, space-separated;
        // Guid.Empty is passed for every student.
        File.WriteAllLines(path, [$"Petrov {Guid.Empty} {id} IP-21", $"Sidorov {Guid.Empty} {id} IP-21"]);
        var page = GroupPageOn(id);
        WaitFor(() => page.Users.Count == 1);

        // The import goes through the container's use case, not the page, so re-selecting the same
        // group is what reloads its list to 3.
        _provider.GetRequiredService<Demo.Domain.UseCase.IUserUseCase>().ImportStudents(path);
        page.SelectedGroupItem = page.Groups.Single(g => g.Id == id);

        WaitFor(() => page.Users.Count == 3);
    }

    [Fact]
    public async Task RenamesAndDeletesStudentsInTheDatabase()
    {
        var id = Seed("IP-21", "Ivanov", "Petrov", "Sidorov");
        var page = GroupPageOn(id);
        WaitFor(() => page.Users.Count == 3);

        page.SelectedUserForUpdate = page.Users.Single(u => u.Name == "Ivanov");
        var changed = new List<string?>();
        // The rename must notify on the existing row object, so PropertyChanged on that row has to
        // report Name.
        page.SelectedUserForUpdate.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
        page.NewFIO = "Smirnov";
        await page.UpdateUserFIOCommand.Execute(page.SelectedUserForUpdate);
        Assert.Contains("Name", changed);
        // Selects every student except the renamed one, then removes the selection.
        foreach (var user in page.Users.Where(u => u.Name != "Smirnov").ToList()) page.SelectedUsers.Add(user);
        await page.RemoveSelectedUsersCommand.Execute(page.SelectedUsers);

        Assert.Equal("Smirnov", Assert.Single(page.Users).Name);
        // A fresh use case set reads the database through a new context, confirming the rename and
        // the removals were stored.
        Assert.Equal("Smirnov", Assert.Single(UseCases().Users.GetUsersByGroupID(id)).FIO);

        // A rename whose student is gone from the database leaves the row as it was; no error escapes.
        UseCases().Users.RemoveUserByGuid(page.SelectedUserForUpdate.Guid);
        page.NewFIO = "Orlov";
        await page.UpdateUserFIOCommand.Execute(page.SelectedUserForUpdate);
        Assert.Equal("Smirnov", page.SelectedUserForUpdate.Name);
    }

    /// <summary>Holds back one group's student list until released, as a slow query would.</summary>
    private class SlowUserUseCase(IGroupRepository groups, IUserRepository users, int slowGroup) : UserUseCase(groups, users), IUserUseCase
    {
        /// <summary>
        /// Gate that the held query waits on; the test sets it to let the late load continue.
        /// </summary>
        public readonly ManualResetEventSlim Release = new();
        /// <summary>
        /// Volatile, so the test thread polling through WaitFor sees the write made on the loading
        /// thread.
        /// </summary>
        public volatile bool Holding;

        /// <summary>
        /// Hides the base method; because the class lists IUserUseCase again, calls through that
        /// interface map to this method rather than the base one.
        /// </summary>
        public new List<User> GetUsersByGroupID(int groupID)
        {
            if (groupID == slowGroup)
            {
                Holding = true;
                // Blocks the thread running the page's load of this group until Release is set.
                Release.Wait();
            }
            return base.GetUsersByGroupID(groupID);
        }
    }

    [Fact]
    public void AnEarlierPickThatLoadsLateDoesNotReplaceTheLastPicksStudents()
    {
        var first = Seed("IP-21", "Ivanov", "Petrov");
        var second = Seed("IP-22", "Sidorov");
        var db = new RemoteDatabaseContext();
        var slow = new SlowUserUseCase(new SQLGroupRepositoryImpl(db), new SQLUserRepositoryImpl(db), first);
        // Built by hand so the slow use case can be injected; the group use case and screen still
        // come from the container.
        var page = new GroupViewModel(_provider.GetRequiredService<IGroupUseCase>(), slow, _provider.GetRequiredService<IScreen>());
        WaitFor(() => page.Groups.Count == 2);

        page.SelectedGroupItem = page.Groups.Single(g => g.Id == first);
        // The first pick is now stuck inside the query; the second pick loads its one student
        // while it waits.
        WaitFor(() => slow.Holding);
        page.SelectedGroupItem = page.Groups.Single(g => g.Id == second);
        WaitFor(() => page.Users.Count == 1);
        slow.Release.Set();
        // After release, the first pick's load finishes late; the pause gives it time to write
        // before the assert checks that the second group's student is still the only one shown.
        Thread.Sleep(500);

        Assert.Equal(("Sidorov", second), (Assert.Single(page.Users).Name, page.Users[0].Group.Id));
    }

    [Fact]
    public async Task RemovesAllStudentsOfTheChosenGroup()
    {
        var id = Seed("IP-21", "Ivanov", "Petrov");
        var page = GroupPageOn(id);
        WaitFor(() => page.Users.Count == 2);

        // Removes every student of the selected group, both on the page and in the database.
        await page.ButtonRemoveUsersByGroup.Execute();

        Assert.Empty(page.Users);
        Assert.Empty(UseCases().Users.GetUsersByGroupID(id));
    }

    [Fact]
    public async Task RouterGoesFromStartToGroupPageAndBack()
    {
        Seed("IP-21");
        var window = _provider.GetRequiredService<MainWindowViewModel>();
        // The window's router starts on the start page.
        var start = Assert.IsType<StartViewModel>(window.Router.GetCurrentViewModel());

        await start.OpenGroupCommand.Execute();
        var group = Assert.IsType<GroupViewModel>(window.Router.GetCurrentViewModel());
        await group.GoBackCommand.Execute();

        // Going back returns the very same start instance, not a new one.
        Assert.Same(start, window.Router.GetCurrentViewModel());
    }
}
