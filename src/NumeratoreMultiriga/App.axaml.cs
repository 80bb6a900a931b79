/*
 * Decides at startup whether the program may run and then builds it. After the XAML loads, the
 * licence for NumeratoreMultiriga is checked. A valid licence opens the main window at once.
 * Otherwise the licence window is shown, and the licence is checked again when that window closes.
 * CreateMainWindow opens one SQLite context, makes sure its schema exists, and builds every
 * service and view model around that single context. It also hands SecondaryScreenService a
 * factory for display windows. Tests call CreateMainWindow directly with their own options, which
 * skips the licence check.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Core.Enums;
using Core.Services;
using Microsoft.EntityFrameworkCore;
using NumeratoreMultiriga.Data;
using NumeratoreMultiriga.Services;
using NumeratoreMultiriga.ViewModels;
using NumeratoreMultiriga.Views;
using UI.Shared.Services;
using UI.Shared.Views;

namespace NumeratoreMultiriga;

public partial class App : Application
{
    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
    }

    /// <summary>
    /// The main window opens only once the licence validates; until then the licence window is
    /// shown, and closing it without a valid licence ends the program.
    /// </summary>
    public override void OnFrameworkInitializationCompleted()
    {
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            // Both startup paths use this. It puts ShutdownMode back to OnMainWindowClose, so
            // closing the main window ends the program even after the licence path switched to
            // explicit shutdown.
            void OpenMainWindow()
            {
                desktop.ShutdownMode = ShutdownMode.OnMainWindowClose;
                desktop.MainWindow = CreateMainWindow(DefaultOptions());
                // The explicit Show matters in the licence path: there the main window is assigned
                // after the lifetime has started, and assigning it alone does not display it.
                desktop.MainWindow.Show();
            }

            var validator = new LicenseValidator();
            if (validator.Validate(Softwares.NumeratoreMultiriga) == LicenseStatus.Valid)
            {
                OpenMainWindow();
            }
            else
            {
                // Closing the licence window must not end the program before the check below.
                desktop.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                var licenseView = new LicenseView(Softwares.NumeratoreMultiriga);
                licenseView.Closed += (_, _) =>
                {
                    // This check reads the file again, because Activate in the licence window
                    // writes the pasted text to the licence file before the window closes.
                    if (validator.Validate(Softwares.NumeratoreMultiriga) == LicenseStatus.Valid)
                        OpenMainWindow();
                    else
                        desktop.Shutdown();
                };
                // The licence window is set as the main window, so the desktop lifetime shows it
                // at startup.
                desktop.MainWindow = licenseView;
            }
        }

        base.OnFrameworkInitializationCompleted();
    }

    /// <summary>
    /// Each call builds new options for the database file whose path PathService returns.
    /// </summary>
    private static DbContextOptions<AppDbContext> DefaultOptions()
        => new DbContextOptionsBuilder<AppDbContext>()
            .UseSqlite($"Data Source={PathService.GetDbPath("NumeratoreMultiriga")}")
            .Options;

    /// <summary>
    /// Creates the program's objects once and shares them; called only behind the licence check.
    /// </summary>
    public static MainWindow CreateMainWindow(DbContextOptions<AppDbContext> options)
    {
        // This one context is shared by every service below and is never disposed here; it lives
        // as long as the window.
        var db = new AppDbContext(options);
        // EnsureCreated builds the schema only when the database does not exist yet; an existing
        // file is left as it is.
        db.Database.EnsureCreated();

        var productService = new ProductService(db);
        var globalSettingService = new GlobalSettingService(db);
        var speechService = new SpeechService();
        var updateService = new UpdateService(Softwares.NumeratoreMultiriga);

        var numbersViewModel = new NumbersViewModel(productService, speechService, globalSettingService);
        var settingsViewModel = new SettingsViewModel(productService, globalSettingService);
        var displayViewModel = new DisplayViewModel(productService, globalSettingService);
        // The factory creates a new DisplayView each time the display opens, but every one of them
        // shares the same displayViewModel.
        var secondaryScreenService = new SecondaryScreenService(() => new DisplayView(displayViewModel));

        var mainWindowViewModel = new MainWindowViewModel(settingsViewModel, numbersViewModel, secondaryScreenService, updateService);
        return new MainWindow(mainWindowViewModel, secondaryScreenService);
    }
}
