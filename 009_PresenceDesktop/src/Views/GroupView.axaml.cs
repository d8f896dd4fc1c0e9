using Avalonia.Controls;
using Avalonia.ReactiveUI;
using ReactiveUI;
using Splat;
using ReactiveUI;

using System.Reactive;
using Presence.Desktop.ViewModels;


namespace Presence.Desktop.Views;

public partial class GroupView : ReactiveUserControl<GroupViewModel>
{
    
}
