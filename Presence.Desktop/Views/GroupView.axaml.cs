/*
 * Code-behind that keeps the view model's SelectedUsers in step with the grid's selection.
 */
using Avalonia.Controls;
using Avalonia.ReactiveUI;
using ReactiveUI;
using Splat;
using ReactiveUI;

using System.Reactive;
using Presence.Desktop.ViewModels;
using Presence.Desktop.Models;


namespace Presence.Desktop.Views;

public partial class GroupView : ReactiveUserControl<GroupViewModel>
{
    // DataGrid.SelectedItems can't be bound, so the grid's selection is copied into SelectedUsers.
    private void Users_OnSelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        // Removals go first, so clicking row B after row A removes A, then adds B, leaving one
        // item.
        foreach (UserPresenter user in e.RemovedItems) ViewModel!.SelectedUsers.Remove(user);
        foreach (UserPresenter user in e.AddedItems) ViewModel!.SelectedUsers.Add(user);
    }
}
