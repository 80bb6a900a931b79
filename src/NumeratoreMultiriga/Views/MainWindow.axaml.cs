/*
 * Sets the window's view model and, once the window has opened, asks the secondary screen service
 * to open its screen.
 */
using Avalonia.Controls;
using NumeratoreMultiriga.ViewModels;
using System;
using UI.Shared.Services;

namespace NumeratoreMultiriga.Views;

public partial class MainWindow : Window
{
    private readonly SecondaryScreenService _secondaryScreenService;
    public MainWindow()
    {
        InitializeComponent();
    }

    public MainWindow(MainWindowViewModel vm, SecondaryScreenService secondaryScreenService) : this()
    {
        DataContext = vm;
        _secondaryScreenService = secondaryScreenService;
        Opened += MainWindow_Opened;
    }

    private async void MainWindow_Opened(object? sender, EventArgs e)
    {
        // The service passed to the constructor may be null, in which case nothing is opened.
        if (_secondaryScreenService != null)
        {
            await _secondaryScreenService.OpenAsync();
        }
    }
}
