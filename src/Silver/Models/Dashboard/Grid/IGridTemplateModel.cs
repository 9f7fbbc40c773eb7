using Silver.Models.Template;

namespace Silver.Models.Dashboard.Grid;

/// <summary>
/// One column or row track of a grid layout.
/// </summary>
public interface IGridTemplateModel
{
    /// <summary>
    /// 1-based position, the CSS grid line where the track starts.
    /// </summary>
    int OrderNumber { get; set; }

    Sizing Size { get; set; }

    Sizing MinSize { get; set; }

    Sizing MaxSize { get; set; }
}
