namespace UI.Shared.ViewModels;

/// <summary>
/// Icon shown at the top of AppDialogView; the icon converters map each one to its look.
/// </summary>
public enum DialogIcon
{
    Information,
    Logout
}
