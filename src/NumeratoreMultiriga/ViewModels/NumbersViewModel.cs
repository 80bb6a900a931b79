/*
 * Backs the numbers screen. It loads product counters and global settings. Each increment,
 * decrement or repeat highlights the product, broadcasts its Id through the messenger and may
 * speak the number. Counter changes are saved through ProductService, and whenever that service
 * reports a data change, the whole product list is rebuilt from storage.
 */
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Core.Services;
using NumeratoreMultiriga.Messages;
using NumeratoreMultiriga.Models;
using NumeratoreMultiriga.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using UI.Shared.ViewModel;

namespace NumeratoreMultiriga.ViewModels;

public partial class NumbersViewModel : ViewModelBase
{
    private readonly SpeechService _speechService;
    private readonly ProductService _productService;
    private readonly GlobalSettingService _globalSettingService;

    [ObservableProperty]
    private ObservableCollection<ProductSettingViewModel> _products = new();
    [ObservableProperty]
    private GlobalSettings settings = new GlobalSettings();

    public NumbersViewModel(ProductService productService, SpeechService speechService,
        GlobalSettingService globalSettingService)
    {
        _speechService = speechService;
        _productService = productService;
        _productService.DataChanged += ReloadProducts;
        _globalSettingService = globalSettingService;
        // Neither load is awaited, so Products and Settings keep their empty defaults until the
        // loads finish.
        LoadProductsAsync();
        LoadGlobalSettingsAsync();
    }

    public async Task LoadProductsAsync()
    {
        var products = await _productService.GetAllAsync();

        Products = new ObservableCollection<ProductSettingViewModel>(
            products.Select(x => new ProductSettingViewModel(x))
        );
    }

    /// <summary>
    /// The changed setting and the change type are ignored. Every change reloads all products and
    /// replaces the collection with new view models.
    /// </summary>
    private async void ReloadProducts(ProductSetting setting, DataChangeType type)
    {
        await LoadProductsAsync();
    }

    [RelayCommand]
    private async Task LoadGlobalSettingsAsync()
    {
        Settings = await _globalSettingService.GetAsync();
    }

    [RelayCommand]
    public async Task Increment(ProductSettingViewModel item)
    {
        if (item is null)
            return;

        item.Sequence++;
        await _productService.UpdateAsync(item.Model);
        HighlightProduct(item);
        if (Settings.VoiceAnnouncement)
        {
            _speechService.Speak($"{item.Product}, numero {item.Sequence}");
        }
    }

    [RelayCommand]
    public async Task Decrement(ProductSettingViewModel item)
    {
        // A counter at zero is left alone, with nothing saved or spoken. From 1 it goes to 0 and
        // announces number 0.
        if (item is null || item.Sequence <= 0)
            return;

        item.Sequence--;
        await _productService.UpdateAsync(item.Model);
        HighlightProduct(item);

        if (Settings.VoiceAnnouncement)
        {
            _speechService.Speak($"{item.Product}, numero {item.Sequence}");
        }
    }

    [RelayCommand]
    public async Task Repeat(ProductSettingViewModel item)
    {
        HighlightProduct(item);
        // This speaks even when VoiceAnnouncement is off, unlike Increment and Decrement.
        _speechService.Speak($"{item.Product}, numero {item.Sequence}");
    }

    private void HighlightProduct(ProductSettingViewModel item)
    {
        foreach (var product in Products)
        {
            // Only items whose Id equals the chosen one end up highlighted, and every other item
            // is cleared.
            product.IsHighlighted = product.Id == item.Id;
        }
        // Recipients registered for HighlightMessage on the default weak-reference messenger
        // receive the product Id.
        WeakReferenceMessenger.Default.Send(new HighlightMessage(item.Id));
    }
}
