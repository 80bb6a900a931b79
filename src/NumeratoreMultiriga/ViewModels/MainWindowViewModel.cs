/*
 * Drives the main window. It switches the displayed page between the numbers and settings view
 * models, toggles the secondary screen, confirms exit, and turns update-service events into
 * bindable state. The constructor subscribes to the screen and update events, starts the periodic
 * update check, and shows the numbers page first. Both page view models are held for the window's
 * lifetime, so switching back and forth reuses the same instances.
 */
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Core.Services;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UI.Shared.Services;
using UI.Shared.ViewModel;
using UI.Shared.ViewModels;

namespace NumeratoreMultiriga.ViewModels;

public partial class MainWindowViewModel : ViewModelBase
{
    private readonly NumbersViewModel _numbersViewModel;
    private readonly SettingsViewModel _settingsViewModel;
    private readonly SecondaryScreenService _secondaryScreenService;
    private readonly UpdateService _updateService;

    [ObservableProperty]
    private ViewModelBase _currentViewModel;

    [ObservableProperty]
    private bool _isUpdateDownloading;
    /// <summary>
    /// This value is computed from the service, so bindings only refresh when
    /// OnSecondaryScreenStateChanged raises its change.
    /// </summary>
    public bool IsSecondaryMonitorVisible => _secondaryScreenService.IsOpen;

    public MainWindowViewModel(SettingsViewModel settingsViewModel, NumbersViewModel numbersViewModel, SecondaryScreenService secondaryScreenService, UpdateService updateService)
    {
        _settingsViewModel = settingsViewModel;
        _numbersViewModel = numbersViewModel;
        _secondaryScreenService = secondaryScreenService;
        _secondaryScreenService.StateChanged += OnSecondaryScreenStateChanged;
        _updateService = updateService;
        _updateService.UpdateDownloading += OnUpdateDownloading;
        _updateService.RestartRequired += OnRestartRequired;
        _updateService.StartPeriodicCheck();
        CurrentViewModel = _numbersViewModel;
    }

    #region Events

    #region MainMenu

    [RelayCommand]
    private void OpenNumbers()
    {
        CurrentViewModel = _numbersViewModel;
    }

    [RelayCommand]
    private void OpenSettings()
    {
        CurrentViewModel = _settingsViewModel;
    }

    [RelayCommand]
    public async Task ToggleSecondaryScreen()
    {
        await _secondaryScreenService.ToggleAsync();
    }

    [RelayCommand]
    private static async Task TriggerExit()
    {
        // The app exits with code 0 only when the user confirms, and cancelling leaves it running.
        if (await DialogService.ShowAsync(null, "Chiusura App", "Confermi di voler chiudere la app?", DialogMode.YesNo, DialogIcon.Logout, "Conferma", "Annulla"))
        {
            Environment.Exit(0);
        }
    }
    #endregion

    #region Others
    private void OnSecondaryScreenStateChanged()
    {
        OnPropertyChanged(nameof(IsSecondaryMonitorVisible));
    }

    private void OnUpdateDownloading()
    {
        // Update events may be raised off the UI thread, so the bound flag and the dialog are
        // posted to the UI thread.
        Dispatcher.UIThread.Post(async () =>
        {
            IsUpdateDownloading = true;
            // The dialog's answer is not used; it only informs the user. IsUpdateDownloading stays
            // true until OnRestartRequired clears it.
            await DialogService.ShowAsync(null, "Aggiornamento", "È disponibile un aggiornamento. Al termine del download, la app verrà aggiornata e riavviata.", DialogMode.AcceptDecline, DialogIcon.Information, "Conferma", "Annulla");
        });
    }

    private void OnRestartRequired()
    {
        Dispatcher.UIThread.Post(() =>
        {
            IsUpdateDownloading = false;
        });
    }
    #endregion

    #endregion
}
