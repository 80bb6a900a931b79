/*
 * Picks the brush drawn behind a dialog's icon. DialogIcon.Logout gets one colour, and any other
 * value, null included, gets the other. A new brush is parsed on every call.
 */
using System;
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Media;
using UI.Shared.ViewModels;

namespace UI.Shared.Converters;

/// <summary>
/// DialogIcon → the pale background behind the dialog's icon.
/// </summary>
public class IconBackgroundConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is DialogIcon.Logout ? new SolidColorBrush(Color.Parse("#33E53935")) : new SolidColorBrush(Color.Parse("#332196F3"));

    /// <summary>
    /// Binding goes one way only; converting back always throws.
    /// </summary>
    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
