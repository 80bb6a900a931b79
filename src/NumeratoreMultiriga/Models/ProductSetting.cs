/*
 * Describes one product line to display: its name, current sequence number, a base colour, and
 * separate font, size and hex colour settings for the product text and for the number.
 */
namespace NumeratoreMultiriga.Models;

public class ProductSetting
{
    public int Id { get; set; }
    public string Product { get; set; } = string.Empty;
    public int Sequence { get; set; }
    public string ColourHex { get; set; } = "#0000FF";
    public string ProductFontFamily { get; set; } = "Arial";
    public double ProductFontSize { get; set; } = 72;
    public string ProductColourHex { get; set; } = "#FFFFFF";
    public string SequenceFontFamily { get; set; } = "Arial";
    public double SequenceFontSize { get; set; } = 72;
    public string SequenceColourHex { get; set; } = "#FFFFFF";
}
