/// <summary>
/// Where DialogController shows the phrases of a running dialog.
/// </summary>
public interface IDialogView
{
    void SetPhrase(DialogPhrase phrase);
}
