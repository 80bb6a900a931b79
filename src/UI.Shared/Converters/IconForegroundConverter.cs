/*
 * Picks the brush for the icon itself. DialogIcon.Logout gets one colour, and every other value,
 * null included, gets the other. A new brush is parsed on each call.
 */
using System;
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Media;
using UI.Shared.ViewModels;

namespace UI.Shared.Converters;

/// <summary>
/// DialogIcon → the colour of the dialog's icon.
/// </summary>
public class IconForegroundConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is DialogIcon.Logout ? new SolidColorBrush(Color.Parse("#E53935")) : new SolidColorBrush(Color.Parse("#2196F3"));

    /// <summary>
    /// The binding is one-way, so converting back always throws.
    /// </summary>
    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
