namespace Silver.Models.Template;

/// <summary>
/// Border widths per side, with one colour, line style and corner radius.
/// </summary>
public class Bordering : BaseEditModel
{
    private Sizing top;
    private Sizing right;
    private Sizing bottom;
    private Sizing left;
    private string color;
    private string style;
    private Sizing radius;

    public Bordering()
    {
        Top = new();
        Right = new();
        Bottom = new();
        Left = new();
        Radius = new();
        ChangeTracker.AcceptChanges();
    }

    public Sizing Top { get => top; set => Set(ref top, value); }
    public Sizing Right { get => right; set => Set(ref right, value); }
    public Sizing Bottom { get => bottom; set => Set(ref bottom, value); }
    public Sizing Left { get => left; set => Set(ref left, value); }

    public string Color { get => color; set => Set(ref color, value); }

    /// <summary>
    /// A CSS line style such as "solid", "dashed" or "dotted"; none set means solid.
    /// </summary>
    public string Style { get => style; set => Set(ref style, value); }

    public Sizing Radius { get => radius; set => Set(ref radius, value); }

    /// <summary>
    /// For example "border-top:1px solid #ccc;border-radius:4px;".
    /// </summary>
    public string GetStyleString()
    {
        return Side("top", Top) + Side("right", Right) + Side("bottom", Bottom) + Side("left", Left)
            + UiStyleBase.Css("border-radius", Radius);
    }

    private string Side(string side, Sizing width)
    {
        if (width?.HasActiveSize != true) return "";
        var line = string.IsNullOrEmpty(Style) ? "solid" : Style;
        var colour = string.IsNullOrEmpty(Color) ? "currentColor" : Color;
        return $"border-{side}:{width.GetStyleValueString()} {line} {colour};";
    }
}
