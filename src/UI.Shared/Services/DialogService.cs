using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Media;
using UI.Shared.ViewModels;
using UI.Shared.Views;

namespace UI.Shared.Services;

public static class DialogService
{
    /// <summary>
    /// Shows AppDialogView modally over the owner, or over the main window when owner is null.
    /// Completes with true on the confirm button and false on cancel or when closed otherwise.
    /// </summary>
    public static async Task<bool> ShowAsync(Window? owner, string title, string message, DialogMode mode,
        DialogIcon icon, string confirmLabel, string cancelLabel)
    {
        owner ??= (Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow;
        if (owner is null) return false;

        var vm = new AppDialogViewModel
        {
            Title = title,
            Message = message,
            Mode = mode,
            Icon = icon,
            ConfirmLabel = confirmLabel,
            CancelLabel = cancelLabel
        };
        var dialog = new Window
        {
            Content = new AppDialogView { DataContext = vm },
            WindowDecorations = WindowDecorations.None,
            Background = Brushes.Transparent,
            TransparencyLevelHint = [WindowTransparencyLevel.Transparent],
            Width = owner.Bounds.Width,
            Height = owner.Bounds.Height,
            WindowStartupLocation = WindowStartupLocation.CenterOwner,
            ShowInTaskbar = false
        };
        vm.OnResult = result => dialog.Close(result);

        return await dialog.ShowDialog<bool>(owner);
    }
}
