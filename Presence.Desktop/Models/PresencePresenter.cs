/*
 * Plain data holder for one attendance mark: user, date, lesson number and presence flag.
 */
using System;

namespace Presence.Desktop.Models;

public class PresencePresenter
{
    public int UserGuid { get; set; }
    public bool IsAttedance { get; set; } = false;
    public DateOnly Date { get; set; }
    public int LessonNumber { get; set; }
    public UserPresenter user { get; set; }
}
