namespace UI.Shared.Converters;

/// <summary>
/// The gradient of HexToGradientConverter, reversed.
/// </summary>
public class HexToGradientInvertedConverter : HexToGradientConverter
{
    protected override bool Inverted => true;
}
