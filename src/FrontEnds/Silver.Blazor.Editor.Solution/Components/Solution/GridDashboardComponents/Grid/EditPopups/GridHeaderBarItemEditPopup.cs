/*
 * Holds the header-bar item under edit along with the cascaded view-mode flag and orientation
 * list; the class itself overrides no rendering method.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Silver.Models.Dashboard.Grid;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups
{
    public class GridHeaderBarItemEditPopup : SilverSolutionComponentBase
    {
        [Parameter]
        public GridHeaderBarItem GridHeaderBarItem { get; set; }

        [CascadingParameter(Name = "IsViewMode")]
        public bool IsViewMode { get; set; }

        [CascadingParameter(Name = "Orientation")]
        public List<string> Orientation { get; set; }
        
    }
}
