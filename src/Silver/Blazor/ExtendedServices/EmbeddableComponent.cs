using Silver.Models.Dashboard.Grid;

namespace Silver.Blazor.ExtendedServices;

/// <summary>
/// A component that HTML content can embed as a &lt;Component-Name ... /&gt; tag, with the
/// properties its tag takes.
/// </summary>
public class EmbeddableComponent
{
    public string Name { get; set; }
    public List<CustomComponentPropertyInfo> Properties { get; set; } = new();
}
