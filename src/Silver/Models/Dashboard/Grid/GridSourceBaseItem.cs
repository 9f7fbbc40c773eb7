using Silver.Models.Actions;

namespace Silver.Models.Dashboard.Grid;

/// <summary>
/// A tile whose data comes from the return values of a method.
/// </summary>
public abstract class GridSourceBaseItem : GridBaseLayoutItem
{
    public MethodCallerAction SourceMethodAction { get; set; }
}
