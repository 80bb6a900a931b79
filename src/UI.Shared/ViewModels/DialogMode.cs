namespace UI.Shared.ViewModels;

/// <summary>
/// Which buttons AppDialogView shows: Info has the confirm button alone, the others both.
/// </summary>
public enum DialogMode
{
    Info,
    YesNo,
    AcceptDecline
}
