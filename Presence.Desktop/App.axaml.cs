/*
 * Starts the desktop app once the framework is ready. Under a classic desktop lifetime it builds
 * the dependency container, stores it in ServiceProvider, creates the database schema if absent,
 * and shows the main window bound to the container's main view model. Code that reads
 * App.ServiceProvider depends on this step having run.
 */
using System;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Data.Core.Plugins;
using Avalonia.Markup.Xaml;
using Microsoft.Extensions.DependencyInjection;
using Presence.Desktop.DI;
using Demo.Data.RemoteData.RemoteDataBase;
using Presence.Desktop.ViewModels;

namespace Presence.Desktop;

public class App : Application
{
    /// <summary>
    /// Assigned only in OnFrameworkInitializationCompleted under a desktop lifetime; before that it
    /// is null despite the initializer.
    /// </summary>
    public static IServiceProvider ServiceProvider { get; private set; } = null!;
    
    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
    }

    public override void OnFrameworkInitializationCompleted()
    {
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            // Line below is needed to remove Avalonia data validation.
            BindingPlugins.DataValidators.RemoveAt(0);
            
            IServiceCollection serviceCollection = new ServiceCollection();
            serviceCollection.AddCommonService();
            var serviceProvider = serviceCollection.BuildServiceProvider();
    
            ServiceProvider = serviceProvider;
            serviceProvider.GetRequiredService<RemoteDatabaseContext>().Database.EnsureCreated();
            // Taken from the container, so the window's view model is the IScreen every page uses.
            desktop.MainWindow = new Views.MainWindow()
            {
                DataContext = serviceProvider.GetRequiredService<MainWindowViewModel>()
            };
               }

        base.OnFrameworkInitializationCompleted();
    }
}
