using Silver.Models.ViewModels;

namespace Silver.Models.Template;

/// <summary>
/// The look of a card element. Class, ColumnType, Alignment, Justify, Wrap and Direction are
/// applied as classes by the views; the rest is inline CSS from GetStyleString.
/// </summary>
public class UiStyleBase : BaseEditModel
{
    private string @class;
    private string columnType;
    private string bgColor;
    private string fontColor;
    private int? fontWeight;
    private Sizing fontSize;
    private Sizing width;
    private Sizing height;
    private Sizing minWidth;
    private Sizing maxWidth;
    private Sizing minHeight;
    private Sizing maxHeight;
    private Bordering borders;
    private Spacing margin;
    private Spacing padding;
    private string direction = "v";
    private bool wrap;
    private string alignment;
    private string justify;

    public UiStyleBase()
    {
        FontSize = new();
        Width = new();
        Height = new();
        MinWidth = new();
        MaxWidth = new();
        MinHeight = new();
        MaxHeight = new();
        Borders = new();
        Margin = new();
        Padding = new();
        ChangeTracker.AcceptChanges();
    }

    /// <summary>
    /// Bootstrap column classes for ColumnType.
    /// </summary>
    public static IEnumerable<SilverComboBoxModel> GetColumns { get; } =
        new[] { new SilverComboBoxModel { Text = "None", StringValue = "" },
                new SilverComboBoxModel { Text = "Equal", StringValue = "col" },
                new SilverComboBoxModel { Text = "Auto", StringValue = "col-auto" } }
        .Concat(Enumerable.Range(1, 12).Select(i => new SilverComboBoxModel { Text = $"{i}/12", StringValue = $"col-{i}" }))
        .ToList();

    public string Class { get => @class; set => Set(ref @class, value); }
    public string ColumnType { get => columnType; set => Set(ref columnType, value); }
    public string BGColor { get => bgColor; set => Set(ref bgColor, value); }
    public string FontColor { get => fontColor; set => Set(ref fontColor, value); }
    public int? FontWeight { get => fontWeight; set => Set(ref fontWeight, value); }
    public Sizing FontSize { get => fontSize; set => Set(ref fontSize, value); }
    public Sizing Width { get => width; set => Set(ref width, value); }
    public Sizing Height { get => height; set => Set(ref height, value); }
    public Sizing MinWidth { get => minWidth; set => Set(ref minWidth, value); }
    public Sizing MaxWidth { get => maxWidth; set => Set(ref maxWidth, value); }
    public Sizing MinHeight { get => minHeight; set => Set(ref minHeight, value); }
    public Sizing MaxHeight { get => maxHeight; set => Set(ref maxHeight, value); }
    public Bordering Borders { get => borders; set => Set(ref borders, value); }
    public Spacing Margin { get => margin; set => Set(ref margin, value); }
    public Spacing Padding { get => padding; set => Set(ref padding, value); }

    /// <summary>
    /// "h" lays the children out in a row, anything else in a column.
    /// </summary>
    public string Direction { get => direction; set => Set(ref direction, value); }
    public bool Wrap { get => wrap; set => Set(ref wrap, value); }

    /// <summary>
    /// A Bootstrap class, align-items-{start|end|center|baseline|stretch}.
    /// </summary>
    public string Alignment { get => alignment; set => Set(ref alignment, value); }

    /// <summary>
    /// A Bootstrap class, justify-content-{start|end|center|between|around|evenly}.
    /// </summary>
    public string Justify { get => justify; set => Set(ref justify, value); }

    /// <summary>
    /// Inline CSS of colours, font, sizes, borders, margin and padding. Borders are left out when
    /// withBorders is false, so the designer's selection border of the edited element shows.
    /// </summary>
    public string GetStyleString(bool withBorders)
    {
        var css = Css("background-color", BGColor)
            + Css("color", FontColor)
            + Css("font-size", FontSize)
            + (FontWeight.HasValue ? $"font-weight:{FontWeight};" : "")
            + Css("width", Width)
            + Css("min-width", MinWidth)
            + Css("max-width", MaxWidth)
            + Css("height", Height)
            + Css("min-height", MinHeight)
            + Css("max-height", MaxHeight);
        if (withBorders && Borders != null) css += Borders.GetStyleString();
        return css + Margin?.GetStyleString("margin") + Padding?.GetStyleString("padding");
    }

    internal static string Css(string property, string value) => string.IsNullOrWhiteSpace(value) ? "" : $"{property}:{value};";

    internal static string Css(string property, Sizing size) => size?.HasActiveSize == true ? $"{property}:{size.GetStyleValueString()};" : "";
}
