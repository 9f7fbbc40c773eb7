using Silver.Models.Enums;

namespace Silver.Models.Dashboard.Grid;

/// <summary>
/// A tile that lays out its buttons in a row or a column.
/// </summary>
public interface IGridOriantation
{
    Orientation Orientation { get; set; }
}
