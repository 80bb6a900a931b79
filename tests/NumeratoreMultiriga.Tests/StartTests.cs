/*
 * Builds the real main window through App.CreateMainWindow on a temporary database, without the
 * licence check. It checks that the display opens when the window is shown, that the menu switches
 * to settings, and that the toggle closes the display.
 */
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using NumeratoreMultiriga.ViewModels;

namespace NumeratoreMultiriga.Tests;

public class StartTests
{
    [AvaloniaFact]
    public void The_main_window_opens_the_display_and_its_menu_switches_pages()
    {
        using var testDb = new TestDb();
        var window = App.CreateMainWindow(testDb.Options);
        var vm = (MainWindowViewModel)window.DataContext!;
        window.Show();

        // The display is expected to be open straight after Show, with no command run.
        Assert.True(vm.IsSecondaryMonitorVisible);
        Assert.Single(window.GetVisualDescendants().OfType<NumbersView>());

        vm.OpenSettingsCommand.Execute(null);
        // Layout is updated so the new page's view is in the visual tree before it is searched
        // for.
        window.UpdateLayout();
        Assert.Single(window.GetVisualDescendants().OfType<SettingsView>());

        vm.ToggleSecondaryScreenCommand.Execute(null);
        Assert.False(vm.IsSecondaryMonitorVisible);
        window.Close();
    }
}
