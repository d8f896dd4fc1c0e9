using System;
using System.Reactive.Linq;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Media.Imaging;
using Microsoft.Extensions.DependencyInjection;
using ReactiveUI;
using Splat;

namespace Presence.Desktop.ViewModels;

/// <summary>
/// Host screen for routing; it navigates to the start page as soon as it is constructed.
/// </summary>
public class MainWindowViewModel : ViewModelBase, IScreen
{
    public MainWindowViewModel(IServiceProvider serviceProvider)
    {
        // The start page is built here with this window as its host screen, since the container's
        // IScreen is this very singleton, still under construction.
        Router.Navigate.Execute(new StartViewModel(this))
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe();
    }
    public RoutingState Router { get; } = new RoutingState();
    
} 
