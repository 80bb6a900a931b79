/*
 * Holds the app-wide display options: text, font, size and colour for a header and a clock, plus a
 * voice-announcement flag, kept as one stored row.
 */
using Avalonia.Media.TextFormatting;

namespace NumeratoreMultiriga.Models;

public class GlobalSettings
{
    /// <summary>
    /// Defaults to 1 because the settings service only ever reads or creates the row with Id 1.
    /// </summary>
    public int Id { get; set; } = 1;

    public bool ShowHeader { get; set; }
    public string Header { get; set; } = string.Empty;
    public string HeaderFontFamily { get; set; } = "Arial";
    public double HeaderFontSize { get; set; } = 72;
    public string HeaderColourHex { get; set; } = "#FFFFFF";

    public bool ShowClock { get; set; }
    public string ClockFontFamily { get; set; } = "Arial";
    public double ClockFontSize { get; set; } = 72;
    public string ClockColourHex { get; set; } = "#FFFFFF";

    public bool VoiceAnnouncement { get; set; }
}
