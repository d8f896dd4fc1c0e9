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
        // Needs StartViewModel from the container, which in turn needs IScreen to be resolvable.
        Router.Navigate.Execute(serviceProvider.GetRequiredService<StartViewModel>())
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe();
    }
    public RoutingState Router { get; } = new RoutingState();
    
} 
