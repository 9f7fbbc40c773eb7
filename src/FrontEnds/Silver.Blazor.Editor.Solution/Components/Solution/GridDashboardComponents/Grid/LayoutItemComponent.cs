/*
 * Renders one dashboard item as a block on a CSS grid, spanning the row and column lines stored on
 * Layout, with a header showing its type name and a container holding the item's edit popup.
 * Outside view mode it also draws four corner resize handles, a move handle and a delete button.
 * Starting a drag on a handle sets that handle's flag, which gives it a cursor style, and passes
 * the item and a direction code to the shared GridEditState. That state raises OnDragAction with
 * an item id, and only the matching item re-renders. OnParametersSet keeps exactly one
 * subscription on the current GridEditState, and Dispose removes it.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Data;
using Silver.Models.Dashboard.Grid;
using Silver.Models.EditModel.Controller;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid
{
    public class LayoutItemComponent : SilverSolutionComponentBase, IDisposable
    {
        /// <summary>
        /// Cascaded by name and shared by every item and mesh cell of the grid; it holds the drag
        /// in progress and raises OnDragAction.
        /// </summary>
        [CascadingParameter(Name = "GridEditState")]
        public GridEditState GridEditState { get; set; }

        /// <summary>
        /// When true, the handles, delete button and edit popup are left out, and the header name
        /// gets the full-name class.
        /// </summary>
        [CascadingParameter(Name = "IsViewMode")]
        public bool IsViewMode { get; set; } = false;

        /// <summary>
        /// Queried in OnParametersSet to find the controller edit model for BusinessEntityName.
        /// </summary>
        [Inject] ISilverControllerEditService controllerEs { get; set; }

        /// <summary>
        /// Read in both OnParametersSet and BuildRenderTree with no null check, so it must be set
        /// before the first render.
        /// </summary>
        [Parameter] public IGridBaseLayoutItem Layout { get; set; }
        [Parameter] public string BusinessEntityName { get; set; }

        /// <summary>
        /// Raised with Layout by the delete button, which leaves the removal to the parent.
        /// </summary>
        [Parameter] public EventCallback<IGridBaseLayoutItem> OnDeleteLayoutItem { get; set; }
        /// <summary>
        /// One flag per handle; each is set in DragStarted and cleared by that handle's own
        /// ondragend, and while it is set the handle gets the cursor from DraggingStyle. The
        /// pairing with direction codes is ne "te", nw "ts", se "be", sw "bs".
        /// </summary>
        private bool neDragging = false;
        private bool nwDragging = false;
        private bool moveDragging = false;
        private bool seDragging = false;
        private bool swDragging = false;

        /// <summary>
        /// The controller whose business entity name equals BusinessEntityName, handed to the edit
        /// popup; it is null when no controller matches.
        /// </summary>
        BusinessControllerEditModel BCE;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Builds the inline CSS grid placement from the item's line numbers. For example,
            // RowStart 2, RowEnd 4, ColumnStart 1 and ColumnEnd 3 give a block covering rows 2–3
            // and columns 1–2, because CSS grid end lines are exclusive.
            string placement =
                "\n     grid-row-start:" + Layout.RowStart.ToString() +
                ";\n     grid-row-end : " + Layout.RowEnd.ToString() +
                ";\n     grid-column-start:" + Layout.ColumnStart.ToString() +
                ";\n     grid-column-end:" + Layout.ColumnEnd.ToString() + ";";

            // Sequence numbers are fixed literals per call site, as Blazor's render-tree diff
            // expects; any element added here needs its own unused number.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "layout-item");
            // The inline preventDefault on dragover lets the browser accept a drop on the item.
            // Stopping propagation of drop and drag keeps the item's events from reaching the mesh
            // cells beneath it.
            builder.AddAttribute(2, "ondragover", "event.preventDefault()");
            builder.AddEventPreventDefaultAttribute(3, "ondrop", true);
            builder.AddEventStopPropagationAttribute(4, "ondrop", true);
            builder.AddEventStopPropagationAttribute(5, "ondrag", true);
            builder.AddAttribute(6, "ondrag", "event.stopPropagation()");
            builder.AddAttribute(7, "style", placement);

            // Spaces are removed from the type name to form a CSS class, so "Bar Chart" becomes
            // "BarChart". layoutTypeName is "Text" until OnParametersSet copies it from Layout.
            string headerClass = "layout-item-header " + layoutTypeName.Trim().Replace(" ", "") + " ";
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", headerClass);
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "header-name " + (IsViewMode ? "full-name" : ""));
            builder.AddAttribute(12, "title", Layout.LayoutTypeName);
            builder.OpenElement(13, "span");
            builder.AddContent(14, Layout.LayoutTypeName);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Edit-only controls; each handle is a separately draggable div placed by its "anchor"
            // classes.
            if (!IsViewMode)
            {
                // top end resize handle
                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "anchor top end");
                builder.AddAttribute(17, "ondragover", "event.preventDefault()");
                builder.AddEventPreventDefaultAttribute(18, "ondrop", true);
                builder.AddEventStopPropagationAttribute(19, "ondrop", true);
                builder.AddEventStopPropagationAttribute(20, "ondrag", true);
                // Clearing the flag when the drag ends removes the resize cursor on the next
                // render.
                builder.AddAttribute(21, "ondragend", EventCallback.Factory.Create<DragEventArgs>(this, () => neDragging = false));
                builder.AddAttribute(22, "ondrag", "event.stopPropagation()");
                builder.AddAttribute(23, "draggable", "true");
                // "te" is the code GridEditState receives for this handle.
                builder.AddAttribute(24, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, () => DragStarted("te")));
                builder.AddAttribute(25, "style", neDragging ? DraggingStyle("te") : "");
                builder.CloseElement();
                builder.AddMarkupContent(26, "\n        ");

                // move handle
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "anchor top move");
                builder.AddAttribute(29, "ondragover", "event.preventDefault()");
                builder.AddEventPreventDefaultAttribute(30, "ondrop", true);
                builder.AddEventStopPropagationAttribute(31, "ondrop", true);
                builder.AddEventStopPropagationAttribute(32, "ondrag", true);
                builder.AddAttribute(33, "ondragend", EventCallback.Factory.Create<DragEventArgs>(this, () => moveDragging = false));
                builder.AddAttribute(34, "ondrag", "event.stopPropagation()");
                builder.AddAttribute(35, "draggable", "true");
                builder.AddAttribute(36, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, () => DragStarted("move")));
                builder.AddAttribute(37, "style", moveDragging ? DraggingStyle("move") : "");
                // Unlike the resize handles, the move handle shows an icon.
                builder.AddMarkupContent(38, "<small><span><i class=\"fas fa-expand-arrows-alt\" style=\"font-size:smaller\"></i></span></small>");
                builder.CloseElement();
                builder.AddMarkupContent(39, "\n        ");

                // delete button
                builder.OpenElement(40, "div");
                builder.AddAttribute(41, "class", "anchor top delete");
                builder.AddAttribute(42, "ondragover", "event.preventDefault()");
                builder.AddEventPreventDefaultAttribute(43, "ondrop", true);
                builder.AddEventStopPropagationAttribute(44, "ondrop", true);
                builder.OpenElement(45, "small");
                builder.OpenElement(46, "button");
                builder.AddAttribute(47, "class", "btn btn-sm p-0");
                // The button is the only control here that is not draggable; a click forwards to
                // DeleteLayoutItem.
                builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteLayoutItem));
                builder.AddMarkupContent(49, "<i class=\"fas fa-times\" style=\"font-size:smaller;color:#770000\"></i>");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(50, "\n        ");

                // top start resize handle
                builder.OpenElement(51, "div");
                builder.AddAttribute(52, "class", "anchor top start");
                builder.AddAttribute(53, "ondragover", "event.preventDefault()");
                builder.AddEventPreventDefaultAttribute(54, "ondrop", true);
                builder.AddEventStopPropagationAttribute(55, "ondrop", true);
                builder.AddEventStopPropagationAttribute(56, "ondrag", true);
                builder.AddAttribute(57, "ondragend", EventCallback.Factory.Create<DragEventArgs>(this, () => nwDragging = false));
                builder.AddAttribute(58, "ondrag", "event.stopPropagation()");
                builder.AddAttribute(59, "draggable", "true");
                builder.AddAttribute(60, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, () => DragStarted("ts")));
                builder.AddAttribute(61, "style", nwDragging ? DraggingStyle("ts") : "");
                builder.CloseElement();
                builder.AddMarkupContent(62, "\n        ");

                // bottom end resize handle
                builder.OpenElement(63, "div");
                builder.AddAttribute(64, "class", "anchor bottom end");
                builder.AddAttribute(65, "ondragover", "event.preventDefault()");
                builder.AddEventPreventDefaultAttribute(66, "ondrop", true);
                builder.AddEventStopPropagationAttribute(67, "ondrop", true);
                builder.AddEventStopPropagationAttribute(68, "ondrag", true);
                builder.AddAttribute(69, "ondragend", EventCallback.Factory.Create<DragEventArgs>(this, () => seDragging = false));
                builder.AddAttribute(70, "ondrag", "event.stopPropagation()");
                builder.AddAttribute(71, "draggable", "true");
                builder.AddAttribute(72, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, () => DragStarted("be")));
                builder.AddAttribute(73, "style", seDragging ? DraggingStyle("be") : "");
                builder.CloseElement();
                builder.AddMarkupContent(74, "\n        ");

                // bottom start resize handle
                builder.OpenElement(75, "div");
                builder.AddAttribute(76, "class", "anchor bottom start");
                builder.AddAttribute(77, "ondragover", "event.preventDefault()");
                builder.AddEventPreventDefaultAttribute(78, "ondrop", true);
                builder.AddEventStopPropagationAttribute(79, "ondrop", true);
                builder.AddEventStopPropagationAttribute(80, "ondrag", true);
                builder.AddAttribute(81, "ondragend", EventCallback.Factory.Create<DragEventArgs>(this, () => swDragging = false));
                builder.AddAttribute(82, "ondrag", "event.stopPropagation()");
                builder.AddAttribute(83, "draggable", "true");
                builder.AddAttribute(84, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, () => DragStarted("bs")));
                builder.AddAttribute(85, "style", swDragging ? DraggingStyle("bs") : "");
                builder.CloseElement();
            }

            // The content area carries the same type class as the header and cancels the default
            // action of drag, enter, leave and drop.
            builder.OpenElement(86, "div");
            builder.AddAttribute(87, "class", "layout-item-container " + layoutTypeName.Trim().Replace(" ", ""));
            builder.AddEventPreventDefaultAttribute(88, "ondrag", true);
            builder.AddEventPreventDefaultAttribute(89, "ondragenter", true);
            builder.AddEventPreventDefaultAttribute(90, "ondragleave", true);
            builder.AddEventPreventDefaultAttribute(91, "ondrop", true);
            if (!IsViewMode)
            {
                // Edit mode only: the popup gets the matched controller, the entity name and this
                // item.
                builder.OpenComponent<GridLayoutItemEditPopup>(92);
                builder.AddComponentParameter(93, "BCE", BCE);
                builder.AddComponentParameter(94, "BusinessEntityName", BusinessEntityName);
                builder.AddComponentParameter(95, "LayoutItem", Layout);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Blazor calls this on every parameter or cascading-value update. Handlers are swapped
        /// only when the GridEditState instance changes, so repeated calls with the same instance
        /// never add a second handler, which would otherwise make each event fire twice.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (subscribedGridEditState != GridEditState)
            {
                if (subscribedGridEditState is not null)
                {
                    subscribedGridEditState.OnDragAction -= OnDragAction;
                }

                subscribedGridEditState = GridEditState;

                if (subscribedGridEditState is not null)
                {
                    subscribedGridEditState.OnDragAction += OnDragAction;
                }
            }
            // When BusinessEntityName is null or empty, BCE keeps whatever value it had before.
            if (!string.IsNullOrEmpty(BusinessEntityName))
            {
                // Takes the first controller whose entity name matches; the ?. skips controllers
                // that have no SilverBusinessEntity.
                BCE = controllerEs.GetControllersList(base.Solution).FirstOrDefault(c => c.SilverBusinessEntity?.BusinessEntityName == BusinessEntityName);
            }
            // Cached so that BuildRenderTree can build the type CSS class from it.
            layoutTypeName = Layout.LayoutTypeName;
        }
        /// <summary>
        /// The instance this component is currently subscribed to. It is kept apart from
        /// GridEditState so the old instance can still be unsubscribed after the cascaded value has
        /// already changed.
        /// </summary>
        GridEditState subscribedGridEditState;

        /// <summary>
        /// GridEditState raises this with an item id, and only the item whose Layout.Id matches
        /// re-renders. InvokeAsync moves StateHasChanged onto the renderer's context, because the
        /// event may be raised from outside it.
        /// </summary>
        private async void OnDragAction(string id)
        {
            if (id == Layout.Id)
            {
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Unsubscribing lets the shared state stop holding this component and stop calling into it
        /// once it has left the grid.
        /// </summary>
        public void Dispose()
        {
            if (subscribedGridEditState is not null)
            {
                subscribedGridEditState.OnDragAction -= OnDragAction;
                subscribedGridEditState = null;
            }
        }

        /// <summary>
        /// Sets the flag for the handle that started the drag, then tells GridEditState which item
        /// is being dragged and how. A code outside the five cases sets no flag but is still
        /// forwarded.
        /// </summary>
        async Task DragStarted(string direction)
        {
            switch (direction)
            {
                case "ts":
                    nwDragging = true;
                    break;
                case "te":
                    neDragging = true;
                    break;
                case "move":
                    moveDragging = true;
                    break;
                case "bs":
                    swDragging = true;
                    break;
                case "be":
                    seDragging = true;
                    break;
            }

            await GridEditState.SetDrag(Layout, direction);
        }

        /// <summary>
        /// Maps a direction code to a CSS cursor, for example "be" to se-resize; any other code
        /// gives an empty style.
        /// </summary>
        string DraggingStyle(string direction)
        {
            switch (direction)
            {
                case "ts":
                    return "cursor: nw-resize;";
                case "te":
                    return "cursor: ne-resize;";
                case "move":
                    return "cursor: grab;";
                case "bs":
                    return "cursor: sw-resize;";
                case "be":
                    return "cursor: se-resize;";
            }
            return "";
        }

        void DeleteLayoutItem()
        {
            OnDeleteLayoutItem.InvokeAsync(Layout);
        }

        /// <summary>
        /// The default before OnParametersSet first copies Layout.LayoutTypeName.
        /// </summary>
        private string layoutTypeName = "Text";

    }
}
