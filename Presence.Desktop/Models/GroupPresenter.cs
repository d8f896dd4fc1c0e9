/*
 * Plain data holder for a group's id, name and user list.
 */
using System.Collections.Generic;

namespace Presence.Desktop.Models;

public class GroupPresenter
{
    public int Id { get; set; }
    public string Name { get; set; } = null!;

    public IEnumerable<UserPresenter> users { get; set; } = [];
}
