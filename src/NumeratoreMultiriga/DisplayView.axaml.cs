/*
 * Second-screen window that binds to a DisplayViewModel and exposes its visibility, state and
 * position through ISecondScreenWindow by forwarding to the Window's own properties.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Platform;
using Avalonia.Styling;
using NumeratoreMultiriga.ViewModels;
using UI.Shared.Interfaces;

namespace NumeratoreMultiriga;

public partial class DisplayView : Window, ISecondScreenWindow
{
    public DisplayView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Chains to the parameterless constructor so InitializeComponent runs before the DataContext
    /// is assigned.
    /// </summary>
    public DisplayView(DisplayViewModel vm) : this()
    {
        DataContext = vm;
    }

    bool ISecondScreenWindow.IsVisible => base.IsVisible;

    WindowState ISecondScreenWindow.WindowState { get => WindowState; set => WindowState = value; }
    PixelPoint ISecondScreenWindow.Position { get => Position; set => Position = value; }
}
