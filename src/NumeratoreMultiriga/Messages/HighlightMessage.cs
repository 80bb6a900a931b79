namespace NumeratoreMultiriga.Messages;

/// <summary>
/// Sent when a line is raised, lowered or repeated, so the second screen pulses the same line.
/// </summary>
public record HighlightMessage(int ProductId);
