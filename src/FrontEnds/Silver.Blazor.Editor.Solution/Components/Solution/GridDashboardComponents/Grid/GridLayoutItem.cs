/*
 * Renders one palette tile: a draggable div showing Content, which renders nothing when the
 * cascaded search text is not part of that label. Starting a drag builds a fresh TLayoutItem and
 * hands it to the cascaded GridEditState as the pending drop item, tagged "newItem".
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Silver.Models.Dashboard.Grid;
using Silver.Blazor.Editor.Data;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid {
    public class GridLayoutItem<TLayoutItem> : SilverSolutionComponentBase
    where TLayoutItem : IGridBaseLayoutItem 
    {
        /// <summary>
        /// Cascaded by name; a tile whose text does not contain it (ignoring case) renders nothing.
        /// </summary>
        [CascadingParameter(Name = "SearchItem")] public string SearchItem { get; set; }


        /// <summary>
        /// An ancestor must cascade this under the name "GridEditState"; OnDrag dereferences it
        /// without a check.
        /// </summary>
        [CascadingParameter(Name = "GridEditState")] public GridEditState GridEditState { get; set; }

        [Parameter] public string CssClass { get; set; }

        [Parameter] public string Content { get; set; }
        protected override void OnParametersSet() {
            base.OnParametersSet();
        }
        private async Task OnDrag() {

            // TLayoutItem needs a public parameterless constructor, which the constraint does not
            // require. Each drag creates a new instance, so two drags of one tile never share an
            // item.
            var sampleInstance = Activator.CreateInstance<TLayoutItem>();
            await GridEditState.SetDropItem(sampleInstance, "newItem");

        }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // This is a substring test ignoring case; for example, "acc" keeps "Accumulation
            // Chart".
            if (!this.Content.Contains(this.SearchItem, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "layout-item " + this.CssClass);
            __builder.AddAttribute(2, "ondragover", "event.preventDefault()");
            // Drops landing on a tile have their default prevented and stop propagating, so they
            // are not handled by elements the tile sits inside.
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder, 3, "ondrop", true);
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder, 4, "ondrop", true);
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder, 5, "ondrag", true);
            __builder.AddAttribute(6, "ondrag", "event.stopPropagation()");
            __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.DragEventArgs>(7, "ondragstart", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, this.OnDrag));
            __builder.AddAttribute(8, "draggable", "true");
            __builder.AddContent(9, this.Content);
            __builder.CloseElement();
        }
    }
}
