using System;
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using UI.Shared.Interfaces;

namespace UI.Shared.Services;

/// <summary>
/// Opens and closes the display window for the public. A closed window cannot be shown again, so
/// each open asks the factory for a new one.
/// </summary>
public class SecondaryScreenService
{
    private readonly Func<ISecondScreenWindow> _createWindow;
    private ISecondScreenWindow? _window;

    /// <summary>
    /// Raised on every open and close, including the user closing the display window.
    /// </summary>
    public event Action? StateChanged;

    public SecondaryScreenService(Func<ISecondScreenWindow> createWindow)
    {
        _createWindow = createWindow;
    }

    public bool IsOpen => _window?.IsVisible == true;

    /// <summary>
    /// Maximised on a screen other than the main window's; with a single screen, an ordinary
    /// window on that one.
    /// </summary>
    public Task OpenAsync()
    {
        if (IsOpen) return Task.CompletedTask;

        var window = _createWindow();
        _window = window;
        window.Closed += (_, _) =>
        {
            if (_window == window) _window = null;
            StateChanged?.Invoke();
        };

        var main = (Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow;
        var mainScreen = main is null ? window.Screens.Primary : window.Screens.ScreenFromWindow(main);
        var other = window.Screens.All.FirstOrDefault(s => !s.Equals(mainScreen));

        if (other is not null)
            window.Position = other.WorkingArea.Position;
        window.Show();
        if (other is not null)
            window.WindowState = WindowState.Maximized;

        StateChanged?.Invoke();
        return Task.CompletedTask;
    }

    public Task ToggleAsync()
    {
        if (!IsOpen) return OpenAsync();

        _window?.Close();
        return Task.CompletedTask;
    }
}
