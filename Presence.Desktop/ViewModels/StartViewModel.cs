/*
 * First routed page. Two of its commands push the group page or the attendance page onto the host
 * screen's router, and each run takes a fresh instance from the static container. A third command
 * pops back.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using Microsoft.Extensions.DependencyInjection;
namespace Presence.Desktop.ViewModels;

public class StartViewModel : ViewModelBase, IRoutableViewModel
{
    
    
    public IScreen HostScreen { get; }
    public string? UrlPathSegment { get; } = "start";
    public ReactiveCommand<Unit, IRoutableViewModel> OpenGroupCommand { get; }
    public ReactiveCommand<Unit, IRoutableViewModel> OpenPresenceCommand { get; }
    public ReactiveCommand<Unit, IRoutableViewModel> GoBackCommand { get; }

    // ctor for DI with passing singleton HostScreen
    


    public StartViewModel(IScreen hostScreen)
    {
        if (hostScreen == null) throw new ArgumentNullException(nameof(hostScreen));
        HostScreen = hostScreen;
        // GroupViewModel is transient, so each open builds a new page that reloads its groups; the
        // container passes it the window view model as host.
        OpenGroupCommand = ReactiveCommand
            .CreateFromObservable(
                () => HostScreen.Router.Navigate
                    .Execute(App.ServiceProvider.GetRequiredService<GroupViewModel>()));
        OpenPresenceCommand = ReactiveCommand
            .CreateFromObservable(() =>
                HostScreen.Router.Navigate
                    .Execute(App.ServiceProvider.GetRequiredService<PresenceViewModel>()));
        GoBackCommand = ReactiveCommand.CreateFromObservable(() => HostScreen.Router.NavigateBack.Execute());
    }
}
