/*
 * Fields shared by every tile, with a new Guid string as the Id of each instance.
 */
using Newtonsoft.Json;

namespace Silver.Models.Dashboard.Grid;

public abstract class GridBaseLayoutItem : IGridBaseLayoutItem
{
    public string Id { get; set; } = Guid.NewGuid().ToString();

    public int ColumnStart { get; set; }

    public int ColumnEnd { get; set; }

    public int RowStart { get; set; }

    public int RowEnd { get; set; }

    /// <summary>
    /// Fixed for each subclass and left out of the JSON.
    /// </summary>
    [JsonIgnore]
    public abstract string LayoutTypeName { get; }

    public string Title { get; set; }

    public GridItemStyle Style { get; set; } = new();
}
