/*
 * One pane of a splitter, with its size and min and max bounds held as linked Sizing children.
 */
namespace Silver.Models.Template;

public class SplitterSideContainer : BaseContainer
{
    private bool collapsable;
    private bool resizable = true;
    private Sizing size;
    private Sizing min;
    private Sizing max;

    public SplitterSideContainer()
    {
        Size = new();
        Min = new();
        Max = new();
        ChangeTracker.AcceptChanges();
    }

    public SplitterSideContainer(decimal percent) : this()
    {
        // For example, 50 gives a Size of 50 with type "%", which GetStyleValueString renders as
        // "50%".
        Size.Value = percent;
        Size.Type = "%";
        // Setting Size marks this side through the link, so the flag is cleared again and a new
        // side starts unchanged.
        ChangeTracker.AcceptChanges();
    }

    public bool Collapsable { get => collapsable; set => Set(ref collapsable, value); }

    public bool Resizable { get => resizable; set => Set(ref resizable, value); }

    public Sizing Size { get => size; set => Set(ref size, value); }

    public Sizing Min { get => min; set => Set(ref min, value); }

    public Sizing Max { get => max; set => Set(ref max, value); }

    public override string GetCardTitle() => "Splitter side";
}
