/*
 * Builds and runs the web host. It registers MVC controllers, RemoteDatabaseContext, Swagger, and
 * the repository and use case pairs for groups, users and presence, then maps the controllers.
 * Swagger endpoints are enabled only in the Development environment. Before serving any request it
 * makes sure the database exists.
 */
using System;
using Demo.Data.RemoteData.RemoteDataBase;
using Demo.Data.Repository;
using Demo.Domain.UseCase;
using Microsoft.EntityFrameworkCore;
class Program
{
    static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);

        builder.Services.AddControllers();

        builder.Services.AddDbContext<RemoteDatabaseContext>();

        builder.Services.AddEndpointsApiExplorer();
        builder.Services.AddSwaggerGen();

        builder.Services.AddGroupServices();
        builder.Services.AddUserServices();
        builder.Services.AddPresenceServices(); 

        var app = builder.Build();
        if (app.Environment.IsDevelopment())
        {
            app.UseSwagger();
            app.UseSwaggerUI();
        }

        app.UseHttpsRedirection();

        app.MapControllers();

        // AddDbContext registers the context as scoped, so it has to be resolved inside a
        // temporary scope here. EnsureCreated creates the database and its tables only when the
        // database is missing and leaves an existing one unchanged.
        using (var scope = app.Services.CreateScope())
            scope.ServiceProvider.GetRequiredService<RemoteDatabaseContext>().Database.EnsureCreated();

        app.Run();
    }
}
/// <summary>
/// Each method binds a repository interface to its SQL implementation and registers the use case
/// that consumes it. All of them use scoped lifetime, so one instance serves one request.
/// </summary>
public static class ServiceExtencions
{
    public static void AddGroupServices(this IServiceCollection services)
    {
        services.AddScoped<IGroupRepository, SQLGroupRepositoryImpl>();
        services.AddScoped<GroupUseCase>();
    }
    public static void AddUserServices(this IServiceCollection services)
    {
        services.AddScoped<IUserRepository, SQLUserRepositoryImpl>();
        services.AddScoped<UserUseCase>();
    }
    public static void AddPresenceServices(this IServiceCollection services)
    {
        services.AddScoped<IPresenceRepository, SQLPresenceRepositoryImpl>();
        services.AddScoped<PresenceUseCase>();
    }
}
