/*
 * Fills the grid with one MeshCell for every column and row pair, columns in the outer loop.
 * Before each cell is rendered it writes 1-based OrderNumber values onto the layout's own column
 * and row models, so 3 columns and 2 rows give six cells, numbered 1–3 and 1–2.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Data;
using Silver.Models.Dashboard.Grid;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid
{
    public class MeshCells : SilverSolutionComponentBase
    {
        [CascadingParameter(Name = "GridEditState")]
        public GridEditState GridEditState { get; set; }
        public IGridTemplateModel Column { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            int columnNumber = 1;
            foreach (IGridTemplateModel column in GridEditState.GridLayout.Columns)
            {
                int rowNumber = 1;
                // The numbers are stored on the shared models, and each row is renumbered with the
                // same value on every column pass.
                column.OrderNumber = columnNumber;
                foreach (IGridTemplateModel row in GridEditState.GridLayout.Rows)
                {
                    row.OrderNumber = rowNumber;
                    // Sequence numbers stay the same across loop iterations, as Blazor expects for
                    // content rendered in a loop.
                    builder.OpenComponent<MeshCell>(0);
                    builder.AddComponentParameter(1, "Row", row);
                    builder.AddComponentParameter(2, "Column", column);
                    builder.CloseComponent();
                    rowNumber++;
                }
                columnNumber++;
            }
        }
    }
}
