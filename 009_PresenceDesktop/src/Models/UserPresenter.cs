using Demo.Domain.UseCase;
using ReactiveUI;
using System;
using System.Reactive.Linq;


namespace Presence.Desktop.Models;

/// <summary>
/// Selection and name changes raise no notifications, since these are plain auto-properties.
/// </summary>
public class UserPresenter : ReactiveObject
{
    public bool IsSelected { get; set; }

    public Guid Guid { get; set; }

    public string Name { get; set; }

    public GroupPresenter Group { get; set; }
}
