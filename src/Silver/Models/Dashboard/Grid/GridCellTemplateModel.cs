/*
 * One grid track; GridLayoutModel turns its three sizes into grid-template text.
 */
using Silver.Models.Template;

namespace Silver.Models.Dashboard.Grid;

public class GridCellTemplateModel : IGridTemplateModel
{
    public int OrderNumber { get; set; }

    public Sizing Size { get; set; }

    public Sizing MinSize { get; set; }

    public Sizing MaxSize { get; set; }
}
