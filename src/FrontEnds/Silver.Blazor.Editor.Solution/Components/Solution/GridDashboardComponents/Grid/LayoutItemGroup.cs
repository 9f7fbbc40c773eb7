/*
 * Renders a collapsible group: a clickable header with Title and a caret icon, followed by
 * ChildContent. Clicking the header flips expand, which switches the caret between up and down and
 * hides or shows the items. The group starts expanded.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid
{
    public class LayoutItemGroup : SilverSolutionComponentBase
    {
        [Parameter] public string Title { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public RenderFragment MyWrapper { get; set; }
        /// <summary>
        /// Starts true, so the group's contents are visible on first render.
        /// </summary>
        bool expand = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            string caretClass = "fas " + (expand ? "fa-caret-up" : "fa-caret-down") + " ";
            // Collapsing only adds Bootstrap's d-none class, so ChildContent stays in the render
            // tree and its child components keep their state while hidden.
            string itemsClass = "group-items " + (expand ? "" : "d-none");

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "layout-grouping ");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "group-headers");
            // The whole header row is the toggle target, not just the caret.
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => expand = !expand));
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "title");
            builder.AddContent(7, Title);
            builder.CloseElement();
            builder.AddMarkupContent(8, "\n        ");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "ms-auto me-1");
            builder.OpenElement(11, "i");
            builder.AddAttribute(12, "class", caretClass);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(13, "\n    ");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", itemsClass);
            builder.AddContent(16, ChildContent);
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
