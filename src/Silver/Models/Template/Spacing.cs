/*
 * Holds one Sizing per side for margin or padding, and turns them into per-side CSS declarations.
 * Each side is assigned through Set, so editing a side marks this spacing changed as well.
 */
namespace Silver.Models.Template;

/// <summary>
/// Margin or padding, one size per side.
/// </summary>
public class Spacing : BaseEditModel
{
    private Sizing top;
    private Sizing right;
    private Sizing bottom;
    private Sizing left;

    public Spacing()
    {
        Top = new();
        Right = new();
        Bottom = new();
        Left = new();
        // The four assignments above mark changes; accepting them makes a new spacing start
        // unchanged.
        ChangeTracker.AcceptChanges();
    }

    public Sizing Top { get => top; set => Set(ref top, value); }
    public Sizing Right { get => right; set => Set(ref right, value); }
    public Sizing Bottom { get => bottom; set => Set(ref bottom, value); }
    public Sizing Left { get => left; set => Set(ref left, value); }

    /// <summary>
    /// For example "margin-top:4px;margin-left:1rem;" for the property "margin".
    /// </summary>
    public string GetStyleString(string property)
    {
        // A side without an active size, or a null side, adds nothing, so an all-empty spacing
        // gives an empty string.
        return UiStyleBase.Css($"{property}-top", Top)
            + UiStyleBase.Css($"{property}-right", Right)
            + UiStyleBase.Css($"{property}-bottom", Bottom)
            + UiStyleBase.Css($"{property}-left", Left);
    }
}
