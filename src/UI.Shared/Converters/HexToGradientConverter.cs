using System;
using System.Globalization;
using Avalonia;
using Avalonia.Data.Converters;
using Avalonia.Media;

namespace UI.Shared.Converters;

/// <summary>
/// Hex colour string → a left-to-right gradient from that colour to a darker shade of it; Inverted
/// runs it the other way, for the second screen's pulse.
/// </summary>
public class HexToGradientConverter : IValueConverter
{
    protected virtual bool Inverted => false;

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (!Color.TryParse(value as string, out var colour))
            return null;

        var dark = Color.FromArgb(colour.A, (byte)(colour.R / 2), (byte)(colour.G / 2), (byte)(colour.B / 2));
        return new LinearGradientBrush
        {
            StartPoint = new RelativePoint(0, 0, RelativeUnit.Relative),
            EndPoint = new RelativePoint(1, 0, RelativeUnit.Relative),
            GradientStops =
            {
                new GradientStop(Inverted ? dark : colour, 0),
                new GradientStop(Inverted ? colour : dark, 1)
            }
        };
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
