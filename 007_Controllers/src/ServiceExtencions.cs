/*
 * Registers the group, user and presence service interfaces with their implementations in the
 * dependency injection container, each scoped so one instance serves a request.
 */
using Demo.Application.Interfaces;
using Demo.Application.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

public static class ServiceExtencions
{
    public static void AddGroupServices(this IServiceCollection services)
    {
        // TryAddScoped does nothing if the interface is already registered, so repeat calls keep
        // the first mapping.
        services.TryAddScoped<IGroupService, GroupService>();
    }

    public static void AddUserServices(this IServiceCollection services)
    {
        services.TryAddScoped<IUserService, UserService>();
    }

    public static void AddPresenceServices(this IServiceCollection services)
    {
        services.TryAddScoped<IPresenceService, PresenceService>();
    }


}
