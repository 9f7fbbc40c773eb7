/*
 * Renders one empty cell of the background mesh at a single row and column, and makes it a drop
 * target. Each dragover reports the cell to GridEditState.DraggedItemOver. Dragenter highlights
 * the cell only when a new item is being dragged. A drop calls GridEditState.OnDropItem with the
 * cell's row and column and then clears the highlight.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Data;
using Silver.Models.Dashboard.Grid;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid
{
    public class MeshCell : SilverSolutionComponentBase
    {
        [Parameter] public IGridTemplateModel Row { get; set; }
        [Parameter] public IGridTemplateModel Column { get; set; }
        [CascadingParameter(Name = "GridEditState")] public GridEditState GridEditState { get; set; }

        /// <summary>
        /// True while a new item is dragged over the cell; it adds the draggedOver class.
        /// </summary>
        bool draggedOver;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Grid lines appear on every cell when the layout's ShowGridLines is set.
            string cssClass = "mesh-item " + (draggedOver ? "draggedOver" : "") + " "
                + (GridEditState.GridLayout.ShowGridLines ? "show-grid" : "");
            // Spans exactly one track in each direction. For example, Row.OrderNumber 3 and
            // Column.OrderNumber 2 give rows 3–4 and columns 2–3. MeshCells sets these 1-based
            // numbers.
            string placement =
                "\ngrid-row-start:" + Row.OrderNumber.ToString() +
                ";\ngrid-row-end : " + (Row.OrderNumber + 1).ToString() +
                ";\ngrid-column-start:" + Column.OrderNumber.ToString() +
                ";\ngrid-column-end:" + (Column.OrderNumber + 1).ToString() + ";";

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddAttribute(2, "style", placement);
            // Cancelling the default dragover is what lets the browser fire drop on this cell.
            builder.AddEventPreventDefaultAttribute(3, "ondragover", true);
            builder.AddAttribute(4, "ondragover", EventCallback.Factory.Create<DragEventArgs>(this, () => GridEditState.DraggedItemOver(Column, Row)));
            // Dragend and dragleave both clear the highlight, so it does not stay on when a drag
            // ends over the cell.
            builder.AddAttribute(5, "ondragend", EventCallback.Factory.Create<DragEventArgs>(this, dragLeave));
            builder.AddEventPreventDefaultAttribute(6, "ondrop", true);
            builder.AddEventStopPropagationAttribute(7, "ondrop", true);
            builder.AddEventStopPropagationAttribute(8, "ondragover", true);
            builder.AddAttribute(9, "ondragenter", EventCallback.Factory.Create<DragEventArgs>(this, dragEnter));
            builder.AddAttribute(10, "ondragleave", EventCallback.Factory.Create<DragEventArgs>(this, dragLeave));
            builder.AddAttribute(11, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, drop));
            builder.CloseElement();
        }

        /// <summary>
        /// Only a drag with DragType "newItem" highlights the cell; moving or resizing an existing
        /// item leaves it unhighlighted.
        /// </summary>
        async Task dragEnter()
        {
            if (GridEditState.DragType == "newItem")
            {
                draggedOver = true;
            }
            else
            {
                draggedOver = false;
            }
        }
        async Task dragLeave()
        {
            draggedOver = false;
        }
        /// <summary>
        /// The drop is awaited first and the highlight is cleared afterwards.
        /// </summary>
        async Task drop()
        {
            await GridEditState.OnDropItem(Row, Column);
            await dragLeave();
        }

    }
}
