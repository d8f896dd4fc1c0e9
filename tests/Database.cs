using Demo.Data.RemoteData.RemoteDataBase;
using Demo.Data.Repository;
using Demo.Domain.UseCase;
using Microsoft.EntityFrameworkCore;

// The tests share one PostgreSQL database, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Presence.Tests;

/// <summary>
/// Every test starts from empty tables; the use cases are joined as the console program joins them.
/// </summary>
public abstract class DatabaseTest
{
    protected DatabaseTest()
    {
        using var db = new RemoteDatabaseContext();
        db.Database.EnsureCreated();
        db.Database.ExecuteSqlRaw("TRUNCATE \"Groups\", \"Users\", \"PresenceDaos\" RESTART IDENTITY CASCADE");
    }

    protected static (GroupUseCase Groups, UserUseCase Users, PresenceUseCase Presence, AdminUseCase Admin) UseCases()
    {
        var db = new RemoteDatabaseContext();
        var groups = new SQLGroupRepositoryImpl(db);
        var users = new SQLUserRepositoryImpl(db);
        var presence = new SQLPresenceRepositoryImpl(db);
        return (new GroupUseCase(groups, users), new UserUseCase(groups, users),
            new PresenceUseCase(presence, users, groups), new AdminUseCase(new SQLAdminRepositoryImpl(db), users, presence));
    }

    /// <summary>A group with the named students; returns the group's ID.</summary>
    protected static int Seed(string group, params string[] students)
    {
        var (groups, users, _, _) = UseCases();
        groups.CreateGroup(group);
        foreach (var fio in students) users.CreateUserUI(fio, group);
        return groups.GetAllGroups().Single(g => g.Name == group).ID;
    }
}
