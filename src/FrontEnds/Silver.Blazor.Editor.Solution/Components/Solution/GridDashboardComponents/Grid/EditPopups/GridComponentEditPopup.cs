using Microsoft.AspNetCore.Components;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups
{
    /// <summary>
    /// Declares no members of its own; anything it has comes from SilverSolutionComponentBase.
    /// </summary>
    public class GridComponentEditPopup : SilverSolutionComponentBase
    {
    }
}
