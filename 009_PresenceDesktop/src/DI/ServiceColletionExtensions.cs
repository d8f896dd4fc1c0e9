using System;
using Avalonia.Controls;
using Demo.Domain.Repository;
using Demo.Domain.UseCase;
using Presence.Desktop.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Demo.Presentation;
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
        collection.AddTransient<StartViewModel>();
        collection.AddTransient<PresenceViewModel>();
        // GroupViewModel takes an IScreen, which is not registered, so the container singleton
        // MainWindowViewModel is passed in by hand as the host screen.
        collection.AddTransient<GroupViewModel>(provider =>
        {
            var window = provider.GetRequiredService<MainWindowViewModel>();
            var groupUseCase = provider.GetRequiredService<IGroupUseCase>();
            var userUseCase = provider.GetRequiredService<IUserUseCase>(); 
            return new GroupViewModel(groupUseCase, userUseCase,window);
        });
     



        
        collection.AddTransient<IGroupUseCase, GroupUseCaseImpl>();
        // Presence and subject use cases are singletons, but their repositories are transient, so
        // each singleton keeps the repository instances it was built with.
        collection.AddSingleton<IPresenceUseCase, PresenceUseCaseImpl>();
        collection.AddSingleton<ISubjectUseCase, SubjectUseCaseImpl>();
        collection.AddTransient<IUserUseCase, UserUseCaseImpl>();
        
        collection.AddTransient<IGroupRepository, GroupRepositoryImpl>();
        collection.AddTransient<IUserRepository, UserRepositoryImpl>();
        collection.AddTransient<IPresenceRepository, PresenceRepositoryImpl>();
        collection.AddTransient<ISubjectRepository, SubjectRepositoryImpl>();
        collection.AddTransient<ISubjectRepository, SubjectRepositoryImpl>();
    }
}
