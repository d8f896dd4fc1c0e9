/*
 * Sets up a console application by registering its data context, repositories, use cases and
 * console screens in a dependency injection container, then creates the database if needed and
 * runs the main menu.
 */
using Demo.UI;
using Demo.Domain.UseCase;
using Demo.Data.Repository;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Demo.Data.RemoteData.RemoteDataBase;

class Program
{
    static void Main(string[] args)
    {
        IServiceCollection services = new ServiceCollection();

        services.AddDbContext<RemoteDatabaseContext>();

        // Singleton registration gives one shared instance per interface for the lifetime of the
        // provider.
        services.AddSingleton<IGroupRepository, SQLGroupRepositoryImpl>();
        services.AddSingleton<IUserRepository, SQLUserRepositoryImpl>();
        services.AddSingleton<IPresenceRepository, SQLPresenceRepositoryImpl>();
        services.AddSingleton<IAdminRepository, SQLAdminRepositoryImpl>();

        services.AddSingleton<IGroupUseCase, GroupUseCase>();
        services.AddSingleton<IUserUseCase, UserUseCase>();
        services.AddSingleton<IPresenceUseCase, PresenceUseCase>();
        services.AddSingleton<IAdminUseCase, AdminUseCase>();

        services.AddSingleton<UserConsoleUI>();
        services.AddSingleton<GroupConsoleUI>();
        services.AddSingleton<PresenceConsoleUI>();
        services.AddSingleton<AdminConsoleUI>();
        services.AddSingleton<MainMenuUI>();

        var serviceProvider = services.BuildServiceProvider();
        // EnsureCreated builds the database and schema when they are missing and leaves an
        // existing database unchanged, so the tables exist before any menu action runs.
        serviceProvider.GetRequiredService<RemoteDatabaseContext>().Database.EnsureCreated();
        var mainMenu = serviceProvider.GetService<MainMenuUI>();
        mainMenu.DisplayMenu();
    }
}
