namespace Silver.Models.Dashboard.Grid;

/// <summary>
/// A tile of a grid layout. Ends are exclusive grid lines: a tile on one cell has End = Start + 1.
/// </summary>
public interface IGridBaseLayoutItem
{
    string Id { get; set; }

    int ColumnStart { get; set; }

    int ColumnEnd { get; set; }

    int RowStart { get; set; }

    int RowEnd { get; set; }

    /// <summary>
    /// The readable kind of tile, such as "Text" or "Business Entity".
    /// </summary>
    string LayoutTypeName { get; }

    string Title { get; set; }

    GridItemStyle Style { get; set; }
}
