using Silver.Models.Dashboard.Grid;
using Silver.Models.Template;

namespace Silver.Blazor.Editor.Components.Pages;

public static class DashboardLayouts
{
    /// <summary>
    /// The stored layout with this id, or a new one under it with one column and one row.
    /// </summary>
    public static GridLayoutModel StoredOrNew(List<GridLayoutModel> layouts, string id)
    {
        return layouts?.FirstOrDefault(x => x.Id == id) ?? new GridLayoutModel
        {
            Id = id,
            Columns = [NewTrack()],
            Rows = [NewTrack()],
            LayoutItems = []
        };
    }

    private static IGridTemplateModel NewTrack() => new GridCellTemplateModel
    {
        OrderNumber = 1,
        Size = new Sizing { Value = 1, Type = "fr" },
        MinSize = new Sizing(),
        MaxSize = new Sizing()
    };
}
