/*
 * Feeds a display with the global settings, the product list and a clock that updates each minute.
 * The constructor hooks both services' change events, starts the timer, begins loading and
 * registers for highlight messages. Each change reloads the whole set from its service and
 * replaces Settings or Products with new view models instead of editing them in place.
 */
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using NumeratoreMultiriga.Messages;
using NumeratoreMultiriga.Models;
using NumeratoreMultiriga.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using UI.Shared.Services;
using UI.Shared.ViewModel;

namespace NumeratoreMultiriga.ViewModels;

public partial class DisplayViewModel : ViewModelBase
{
    private readonly GlobalSettingService _globalSettingService;
    private readonly ProductService _productService;
    private readonly System.Threading.Timer _timer;    
    
    [ObservableProperty]
    private GlobalSettingsViewModel? _settings;

    [ObservableProperty]
    private string _currentTime = DateTime.Now.ToString("HH:mm");

    [ObservableProperty]
    private ObservableCollection<ProductSettingViewModel> _products = new();    

    public DisplayViewModel(
        ProductService productService,
        GlobalSettingService globalSettingService)
    {          
        _globalSettingService = globalSettingService;
        _productService = productService;

        // Sottoscrivi agli eventi di modifica globali
        _globalSettingService.DataChanged += ReloadSettings;
        _productService.DataChanged += ReloadProducts;

        // Due time zero sets the clock at once, then every minute; the callback runs on a
        // thread-pool thread, so UpdateClock posts the change to the UI thread.
        _timer = new System.Threading.Timer(UpdateClock, null, TimeSpan.Zero, TimeSpan.FromMinutes(1));

        // Inizializzazione dati
        InitializeAsync();

        // The weak messenger does not keep this view model alive through the registration; each
        // message sets IsHighlighted on the matching product and clears it on every other one, so
        // a new message moves the highlight.
        WeakReferenceMessenger.Default.Register<HighlightMessage>(this, (r, message) =>
        { 
            foreach (var p in Products)
            { 
                p.IsHighlighted = p.Id == message.ProductId;            
           }
        });       
       
        
    }
    /// <summary>
    /// Settings are awaited first, so the product load starts only after the settings load has
    /// finished.
    /// </summary>
    public async Task InitializeAsync()
    {
        await LoadGlobalSettingsAsync();
        await LoadProductsAsync();
    }
    private async void ReloadSettings() => await LoadGlobalSettingsAsync();
    /// <summary>
    /// The changed setting and change type are ignored, so any product change reloads the full
    /// list.
    /// </summary>
    private async void ReloadProducts(ProductSetting setting, DataChangeType type) => await LoadProductsAsync();

    public async Task LoadGlobalSettingsAsync()
    {
        var entity = await _globalSettingService.GetAsync();
        Settings = new GlobalSettingsViewModel(entity);
        
    }
    public async Task LoadProductsAsync()
    {
        var products = await _productService.GetAllAsync();
        Products = new ObservableCollection<ProductSettingViewModel>(
            products.Select(x => new ProductSettingViewModel(x)));
    }
    private void UpdateClock(object? state)
    {
        
        // Post queues the change on the UI thread, and the format pads the hour, so 9:05 shows as
        // 09:05.
        Dispatcher.UIThread.Post(() => CurrentTime = DateTime.Now.ToString("HH:mm"));
    }
}
