/*
 * Headless UI test of DialogService. Two dialogs are opened over a shown owner window. One is
 * answered with confirm and one with cancel, and the test checks both results and that the owner
 * has no dialogs left afterwards.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using UI.Shared.Services;
using UI.Shared.ViewModels;
using UI.Shared.Views;

namespace NumeratoreMultiriga.Tests;

public class DialogTests
{
    [AvaloniaFact]
    public async Task The_dialog_answers_true_on_confirm_and_false_on_cancel()
    {
        var owner = new Window();
        owner.Show();

        // The dialog is found as the owner's only owned window. Single fails if the first dialog
        // did not close before the second one opened.
        AppDialogViewModel OpenDialog() =>
            (AppDialogViewModel)((AppDialogView)owner.OwnedWindows.Single().Content!).DataContext!;

        var confirmed = DialogService.ShowAsync(owner, "Chiusura App", "Confermi?", DialogMode.YesNo, DialogIcon.Logout, "Conferma", "Annulla");
        // The command runs before the await, because ShowAsync has already opened the dialog by
        // the time it returns its pending task.
        OpenDialog().ConfirmCommand.Execute(null);
        Assert.True(await confirmed);

        var cancelled = DialogService.ShowAsync(owner, "Chiusura App", "Confermi?", DialogMode.YesNo, DialogIcon.Logout, "Conferma", "Annulla");
        OpenDialog().CancelCommand.Execute(null);
        Assert.False(await cancelled);
        Assert.Empty(owner.OwnedWindows);
        owner.Close();
    }
}
