/*
 * Base for desktop view models, giving ReactiveUI property-change notification.
 */
using ReactiveUI;

namespace Presence.Desktop.ViewModels;

public class ViewModelBase : ReactiveObject
{
}
