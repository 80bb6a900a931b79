/*
 * Backs the settings screen. It loads the global-settings row and all product rows through the two
 * services and wraps them in view models. Its commands add, delete and save products and save the
 * global settings. Bound edits change the wrapped model objects directly, so the save commands
 * just pass those objects back to the services.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Media;
using Avalonia.Media.TextFormatting;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NumeratoreMultiriga.Models;
using NumeratoreMultiriga.Services;
using UI.Shared.ViewModel;

namespace NumeratoreMultiriga.ViewModels;

public partial class SettingsViewModel : ViewModelBase
{
    private readonly ProductService _productService;
    private readonly GlobalSettingService _globalSettingService;

    // Properties
    public ObservableCollection<FontFamily> AvailableFontFamilies { get; } = new(
        FontManager.Current.SystemFonts.Select(f => new FontFamily(f.Name))
    );
    /// <summary>
    /// Replaced with a new wrapper when the stored row finishes loading, so bindings must follow
    /// this property, not an earlier instance.
    /// </summary>
    [ObservableProperty] private GlobalSettingsViewModel settings;
    [ObservableProperty] private ObservableCollection<ProductSettingViewModel> products = [];
    [ObservableProperty] private ProductSettingViewModel? selectedProduct;

    // Commands
    [RelayCommand]
    private async Task LoadGlobalSettingsAsync()
    {
        var settings = await _globalSettingService.GetAsync();
        Settings = new GlobalSettingsViewModel(settings);
    }

    [RelayCommand]
    private async Task SaveGlobalSettingsAsync()
    {
        await _globalSettingService.UpdateAsync(Settings.Model);
    }

    [RelayCommand]
    private async Task LoadProductDataAsync()
    {
        var products = await _productService.GetAllAsync();
        // Rebuilds the whole collection and selects the first product, or none when the table is
        // empty.
        Products = new ObservableCollection<ProductSettingViewModel>(products.Select(x => new ProductSettingViewModel(x)));
        SelectedProduct = Products.FirstOrDefault();
    }

    [RelayCommand]
    private async Task AddProductAsync()
    {
        var model = new ProductSetting();
        // The model is saved before it is wrapped, so the new list entry already carries its
        // database Id.
        await _productService.AddAsync(model);

        var newViewModel = new ProductSettingViewModel(model);
        Products.Add(newViewModel);
        SelectedProduct = newViewModel;
    }

    [RelayCommand]
    private async Task DeleteProductAsync()
    {
        if (SelectedProduct is null) return;

        await _productService.DeleteAsync(SelectedProduct.Model);
        Products.Remove(SelectedProduct);
        // The database delete happens before the list removal, and the selection is then cleared
        // so later saves or deletes do nothing.
        SelectedProduct = null;
    }

    [RelayCommand]
    private async Task SaveProductAsync()
    {
        if (SelectedProduct is null) return;

        await _productService.UpdateAsync(SelectedProduct.Model);
    }

    // Constructor
    public SettingsViewModel(ProductService productService,
                             GlobalSettingService globalSettingService)
    {
        _productService = productService;
        _globalSettingService = globalSettingService;

        // Sets the field directly, with no notification, so bindings have a default object until
        // the stored row arrives.
        settings = new GlobalSettingsViewModel(new GlobalSettings());
        // Both loads start without being awaited, so the constructor returns before the data is
        // loaded.
        LoadGlobalSettingsAsync();
        LoadProductDataAsync();
    }
}
