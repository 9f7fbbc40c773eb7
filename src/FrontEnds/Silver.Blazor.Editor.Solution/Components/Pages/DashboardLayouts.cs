using Newtonsoft.Json;
using Silver.Models.Dashboard.Grid;
using Silver.Models.Template;
using Silver.Services;

namespace Silver.Blazor.Editor.Components.Pages;

public static class DashboardLayouts
{
    /// <summary>
    /// A copy of the stored layout with this id (the editor's Save As renames and re-ids the
    /// layout it edits, which must leave the stored one as it was), or a new one under it with one
    /// column and one row.
    /// </summary>
    public static GridLayoutModel StoredOrNew(List<GridLayoutModel> layouts, string id)
    {
        var stored = layouts?.FirstOrDefault(x => x.Id == id);
        if (stored != null)
        {
            var json = JsonConvert.SerializeObject(stored, SolutionService.JsonSettings);
            return JsonConvert.DeserializeObject<GridLayoutModel>(json, SolutionService.JsonSettings);
        }
        return new GridLayoutModel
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
