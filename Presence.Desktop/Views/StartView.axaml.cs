using Avalonia.ReactiveUI;
using ReactiveUI;
using Splat;
using Presence.Desktop.ViewModels;
using System.Reactive;
using Avalonia.Interactivity;

namespace Presence.Desktop.Views;

public partial class StartView : ReactiveUserControl<StartViewModel>
{
    
}
