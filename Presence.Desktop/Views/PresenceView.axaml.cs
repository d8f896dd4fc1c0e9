using Avalonia.ReactiveUI;
using Presence.Desktop.ViewModels;

namespace Presence.Desktop.Views;

public partial class PresenceView : ReactiveUserControl<PresenceViewModel>
{
    
}
