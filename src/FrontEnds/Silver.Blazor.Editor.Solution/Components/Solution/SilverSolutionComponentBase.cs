using Microsoft.AspNetCore.Components;

namespace Silver.Blazor.Editor.Components.Solution;

/// <summary>
/// Base of the editor's solution components: the open solution, cascaded by the page.
/// </summary>
public class SilverSolutionComponentBase : ComponentBase
{
    [CascadingParameter]
    public Silver.Models.Solution Solution { get; set; }
}
