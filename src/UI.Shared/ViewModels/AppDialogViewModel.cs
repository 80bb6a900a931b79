/*
 * Holds the title, text, button labels, mode and icon that a dialog view binds to, and reports the
 * user's choice through a callback: the generated ConfirmCommand passes true and CancelCommand
 * passes false to OnResult.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using UI.Shared.ViewModel;

namespace UI.Shared.ViewModels;

public partial class AppDialogViewModel : ViewModelBase
{
    [ObservableProperty] private string _title = string.Empty;

    [ObservableProperty] private string _message = string.Empty;

    [ObservableProperty] private string _confirmLabel = "Ho capito";

    [ObservableProperty] private string _cancelLabel = "Annulla";

    [ObservableProperty] private DialogMode _mode;

    [ObservableProperty] private DialogIcon _icon;

    public bool IsSingleAction => Mode == DialogMode.Info;

    /// <summary>
    /// When this is unset, both commands do nothing.
    /// </summary>
    public Action<bool>? OnResult { get; set; }

    [RelayCommand]
    private void Confirm() => OnResult?.Invoke(true);

    [RelayCommand]
    private void Cancel() => OnResult?.Invoke(false);
}
