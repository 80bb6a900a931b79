using System;
using Avalonia;
using Avalonia.Controls;

namespace UI.Shared.Interfaces;

/// <summary>
/// What SecondaryScreenService needs of the display window; a Window provides all of it.
/// </summary>
public interface ISecondScreenWindow
{
    bool IsVisible { get; }
    WindowState WindowState { get; set; }
    PixelPoint Position { get; set; }
    Screens Screens { get; }

    event EventHandler? Closed;

    void Show();
    void Close();
}
