using Avalonia.ReactiveUI;
using ReactiveUI;
using Splat;
using Presence.Desktop.ViewModels;
using System.Reactive;

namespace Presence.Desktop.Views;

public partial class MainWindow : ReactiveWindow<MainWindowViewModel>
{
}
