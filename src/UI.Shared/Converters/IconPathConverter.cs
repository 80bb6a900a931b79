using System;
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Media;
using UI.Shared.ViewModels;

namespace UI.Shared.Converters;

/// <summary>
/// DialogIcon → the PathIcon geometry: an "i" in a circle, or an arrow leaving a door.
/// </summary>
public class IconPathConverter : IValueConverter
{
    private const string Information = "M12,2 A10,10 0 1 1 11.99,2 Z M11,10 L13,10 L13,17 L11,17 Z M11,6 L13,6 L13,8 L11,8 Z";
    private const string Logout = "M4,3 L13,3 L13,7 L11,7 L11,5 L6,5 L6,19 L11,19 L11,17 L13,17 L13,21 L4,21 Z M15,7 L20,12 L15,17 L15,13 L9,13 L9,11 L15,11 Z";

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => Geometry.Parse(value is DialogIcon.Logout ? Logout : Information);

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
