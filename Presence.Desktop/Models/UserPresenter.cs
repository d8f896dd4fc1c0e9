using Demo.Domain.UseCase;
using ReactiveUI;
using System;
using System.Reactive.Linq;


namespace Presence.Desktop.Models;

/// <summary>
/// A name change raises a notification so the grid shows the new name; selection raises none.
/// </summary>
public class UserPresenter : ReactiveObject
{
    public bool IsSelected { get; set; }

    public Guid Guid { get; set; }

    private string _name;

    public string Name
    {
        get => _name;
        set => this.RaiseAndSetIfChanged(ref _name, value);
    }

    public GroupPresenter Group { get; set; }
}
