using System;
using System.IO;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Core.Enums;
using Core.Helpers;
using Core.Services;
using UI.Shared.ViewModel;

namespace UI.Shared.ViewModels;

public partial class LicenseViewModel : ViewModelBase
{
    public Softwares Product { get; init; }

    /// <summary>
    /// The code the customer sends to obtain a licence for this machine.
    /// </summary>
    public string HardwareId { get; } = HardwareFingerprint.GetLicenseCode();

    [ObservableProperty] private string _licenseText = string.Empty;

    [ObservableProperty] private string _errorMessage = string.Empty;

    public event EventHandler? ActivationSucceeded;

    /// <summary>
    /// The pasted text becomes the licence file, so a valid one is found on the next start too.
    /// </summary>
    [RelayCommand]
    private void Activate()
    {
        File.WriteAllText(PathService.GetLicensePath(Product), LicenseText);
        var status = new LicenseValidator().Validate(Product);

        if (status == LicenseStatus.Valid)
        {
            ActivationSucceeded?.Invoke(this, EventArgs.Empty);
            return;
        }

        ErrorMessage = status switch
        {
            LicenseStatus.FileNotFound     => "File di licenza non trovato.",
            LicenseStatus.HardwareMismatch => "La licenza non appartiene a questo computer.",
            LicenseStatus.SoftwareMismatch => "La licenza è di un altro prodotto.",
            _                              => "Licenza non valida: firma non riconosciuta."
        };
    }
}
