/*
 * Maps a routed view model to a newly built view whose DataContext is that view model.
 */
using System;
using Presence.Desktop.ViewModels;
using Avalonia.Controls;
using Avalonia.ReactiveUI;
using ReactiveUI;

namespace Presence.Desktop;

/// <summary>
/// Given a view model, returns the corresponding view if possible.
/// </summary>
public class ViewLocator : IViewLocator
{
    /// <summary>
    /// Any other type, null included, throws ArgumentOutOfRangeException, so each new routed page
    /// needs its own case here.
    /// </summary>
    public IViewFor ResolveView<T>(T? viewModel, string? contract = null) => viewModel switch
    {
        StartViewModel context => new Views.StartView{DataContext = context},
        GroupViewModel context => new Views.GroupView{DataContext = context},
        PresenceViewModel context => new Views.PresenceView { DataContext = context },
        _ => throw new ArgumentOutOfRangeException(nameof(viewModel))
    };
}
