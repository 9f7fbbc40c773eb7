using Silver.Models.Actions;
using Silver.Models.Template;

namespace Silver.Models.Dashboard.Grid;

/// <summary>
/// A dashboard: a CSS grid of column and row tracks holding layout items.
/// </summary>
public class GridLayoutModel
{
    public GridLayoutModel()
    {
    }

    /// <summary>
    /// A new layout under a new Id; withFirstCell adds one 1fr column and one 1fr row.
    /// </summary>
    public GridLayoutModel(bool withFirstCell)
    {
        Id = Guid.NewGuid().ToString();
        if (withFirstCell)
        {
            Columns.Add(NewTrack());
            Rows.Add(NewTrack());
        }
    }

    public string Id { get; set; }

    public string LayoutName { get; set; }

    public string BusinessEntity { get; set; }

    /// <summary>
    /// "true", "false", or decided by VisibleMethodAction.
    /// </summary>
    public string Visible { get; set; }

    public MethodCallerAction VisibleMethodAction { get; set; }

    public bool ShowGridLines { get; set; }

    public List<IGridTemplateModel> Columns { get; set; } = new();

    public List<IGridTemplateModel> Rows { get; set; } = new();

    public List<IGridBaseLayoutItem> LayoutItems { get; set; } = new();

    public Sizing RowGaps { get; set; } = new();

    public Sizing ColumnsGap { get; set; } = new();

    /// <summary>
    /// The value of grid-template-columns, for example "1fr 200px minmax(100px, 1fr)".
    /// </summary>
    public string GetColumnGridTemplate() => GetGridTemplate(Columns);

    public string GetRowGridTemplate() => GetGridTemplate(Rows);

    private static string GetGridTemplate(List<IGridTemplateModel> tracks) =>
        string.Join(" ", (tracks ?? new()).Select(GetTrack));

    private static string GetTrack(IGridTemplateModel track)
    {
        var size = track.Size;
        var min = track.MinSize?.HasActiveSize == true ? track.MinSize.GetStyleValueString() : null;
        var max = track.MaxSize?.HasActiveSize == true ? track.MaxSize.GetStyleValueString() : null;
        return size?.Type switch
        {
            "minmax" => $"minmax({min ?? "auto"}, {max ?? "auto"})",
            "min" when min != null => $"minmax({min}, min-content)",
            "max" or "fit-content" when max != null => $"fit-content({max})",
            "fit-content" when size.Value == 0 => "auto",
            _ => size?.HasActiveSize == true ? size.GetStyleValueString() : "1fr"
        };
    }

    private static GridCellTemplateModel NewTrack() =>
        new() { OrderNumber = 1, Size = new() { Value = 1, Type = "fr" }, MinSize = new(), MaxSize = new() };
}
