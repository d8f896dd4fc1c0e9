/*
 * Routed page that holds only its host screen and a command that pops the router back to the
 * previous page.
 */
using System;
using System.Reactive;
using ReactiveUI;

namespace Presence.Desktop.ViewModels;

public class PresenceViewModel : ViewModelBase, IRoutableViewModel
{
    
    public string? UrlPathSegment { get; } = "presence";
    public IScreen HostScreen { get; }
    public ReactiveCommand<Unit, IRoutableViewModel> GoBackCommand { get; }
    public PresenceViewModel(IScreen hostScreen)
    {
        // A null host is rejected here, because GoBackCommand depends on it.
        if (hostScreen == null) throw new ArgumentNullException(nameof(hostScreen));
        HostScreen = hostScreen;
        GoBackCommand = ReactiveCommand.CreateFromObservable(() => hostScreen.Router.NavigateBack.Execute());
    }
}
