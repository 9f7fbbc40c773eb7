namespace Silver.Models.Template;

/// <summary>
/// A group of action buttons: the edit buttons, the methods and the copy actions.
/// </summary>
public class CardEditButtons : BaseCardWithStyle
{
    private bool showEditButtons = true;
    private bool showMethods;
    private bool showCopyActions;

    public CardEditButtons()
    {
        Style.Direction = "h";
        ChangeTracker.AcceptChanges();
    }

    public bool ShowEditButtons { get => showEditButtons; set => Set(ref showEditButtons, value); }
    public bool ShowMethods { get => showMethods; set => Set(ref showMethods, value); }
    public bool ShowCopyActions { get => showCopyActions; set => Set(ref showCopyActions, value); }

    public override string GetCardTitle() => "Action buttons";
}
