namespace Silver.Models.Template;

/// <summary>
/// Two panes; Controls holds exactly two SplitterSideContainer.
/// </summary>
public class SplitterContainer : BaseContainer
{
    private bool isHorizontal;

    public SplitterContainer()
    {
    }

    /// <summary>
    /// With createSides, both sides are added, each 50% of the splitter.
    /// </summary>
    public SplitterContainer(bool createSides)
    {
        if (createSides)
        {
            Controls.Add(new SplitterSideContainer(50));
            Controls.Add(new SplitterSideContainer(50));
        }
        ChangeTracker.AcceptChanges();
    }

    public bool IsHorizontal { get => isHorizontal; set => Set(ref isHorizontal, value); }

    public override string GetCardTitle() => "Splitter";
}
