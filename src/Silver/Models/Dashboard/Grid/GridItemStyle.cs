/*
 * A tile's style, which holds only a class string.
 */
namespace Silver.Models.Dashboard.Grid;

public class GridItemStyle
{
    public string Class { get; set; }
}
