using System;
using Avalonia.Controls;
using Demo.Data.Repository;
using Demo.Data.RemoteData.RemoteDataBase;
using Demo.Domain.UseCase;
using Presence.Desktop.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using ReactiveUI;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia;


namespace Presence.Desktop.DI;

public static class ServiceColletionExtensions
{
    public static void AddCommonService(this IServiceCollection collection)
    {
        // Resolved lazily from the running application; resolving it outside the classic desktop
        // lifetime throws InvalidOperationException.
        collection.AddSingleton<IClassicDesktopStyleApplicationLifetime>( (provider => Application.Current!.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime ?? throw new InvalidOperationException()));
        collection.AddSingleton<MainWindowViewModel>();
        collection.AddSingleton<IScreen>(provider => provider.GetRequiredService<MainWindowViewModel>());
        collection.AddTransient<StartViewModel>();
        collection.AddTransient<PresenceViewModel>();
        // The container singleton MainWindowViewModel is passed in by hand as the host screen.
        collection.AddTransient<GroupViewModel>(provider =>
        {
            var window = provider.GetRequiredService<MainWindowViewModel>();
            var groupUseCase = provider.GetRequiredService<IGroupUseCase>();
            var userUseCase = provider.GetRequiredService<IUserUseCase>(); 
            return new GroupViewModel(groupUseCase, userUseCase,window);
        });
     



        
        collection.AddTransient<IGroupUseCase, GroupUseCase>();
        // The presence use case is a singleton, but its repositories are transient, so the
        // singleton keeps the repository instances it was built with.
        collection.AddSingleton<IPresenceUseCase, PresenceUseCase>();
        collection.AddTransient<IUserUseCase, UserUseCase>();
        
        collection.AddTransient<IGroupRepository, SQLGroupRepositoryImpl>();
        collection.AddTransient<IUserRepository, SQLUserRepositoryImpl>();
        collection.AddTransient<IPresenceRepository, SQLPresenceRepositoryImpl>();
        // Transient: the view models load on background tasks, and a context serves one thread.
        collection.AddTransient<RemoteDatabaseContext>();
    }
}
