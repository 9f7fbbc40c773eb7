namespace Silver.Models.Template;

/// <summary>
/// A tab group; Controls holds only TabContainer.
/// </summary>
public class TabsContainer : BaseContainer
{
    private string headerPlacement = "Top";
    private string showMoreStyle = "Scrollable";
    private string animationNextEffect;
    private string animationPreviousEffect;
    private int animationNextDuration = 600;
    private int animationPreviousDuration = 600;
    private bool headersResponsive;

    /// <summary>
    /// Names of the tab header positions (HeaderPosition).
    /// </summary>
    public static IEnumerable<string> HeaderPlacements { get; } = ["Top", "Bottom"];

    /// <summary>
    /// Names of the header overflow modes (OverflowMode).
    /// </summary>
    public static IEnumerable<string> ShowMoreStyles { get; } = ["Scrollable", "Popup"];

    public TabsContainer()
    {
    }

    /// <summary>
    /// With createTab, the group starts with one tab.
    /// </summary>
    public TabsContainer(bool createTab)
    {
        if (createTab)
        {
            Controls.Add(new TabContainer());
        }
        ChangeTracker.AcceptChanges();
    }

    public string HeaderPlacement { get => headerPlacement; set => Set(ref headerPlacement, value); }
    public string ShowMoreStyle { get => showMoreStyle; set => Set(ref showMoreStyle, value); }
    public string AnimationNextEffect { get => animationNextEffect; set => Set(ref animationNextEffect, value); }
    public string AnimationPreviousEffect { get => animationPreviousEffect; set => Set(ref animationPreviousEffect, value); }
    public int AnimationNextDuration { get => animationNextDuration; set => Set(ref animationNextDuration, value); }
    public int AnimationPreviousDuration { get => animationPreviousDuration; set => Set(ref animationPreviousDuration, value); }
    public bool HeadersResponsive { get => headersResponsive; set => Set(ref headersResponsive, value); }

    public override string GetCardTitle() => "Tabs";
}
