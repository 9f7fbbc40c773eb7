/*
 * Shows a grid text item's value under a "Text Value:" label. In view mode it appears as plain
 * read-only text; otherwise it appears in a SilverDynamicVariableTextbox whose edits are written
 * back to GridTextItem.TextValue.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Components.General.SilverVariable;
using Silver.Models.Dashboard.Grid;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups
{
    public class GridTextEditPopup : SilverSolutionComponentBase
    {
        [Parameter]
        public GridTextItem GridTextItem { get; set; }

        [CascadingParameter(Name = "IsViewMode")]
        public bool IsViewMode { get; set; }


        protected override void OnParametersSet()
        {
            base.OnParametersSet();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", " mt-2 d-flex flex-column");
            builder.AddAttribute(2, "style", "width:90%");
            builder.AddMarkupContent(3, "<label class=\"d-flex align-items-center\">Text Value:</label>");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex align-items-center");
            // In view mode no editor component is created at all. The value is rendered as plain
            // content, so a null or empty TextValue gives an empty div.
            if (IsViewMode)
            {
                builder.OpenElement(6, "div");
                builder.AddContent(7, GridTextItem.TextValue);
                builder.CloseElement();
            }
            else
            {
                builder.OpenComponent<SilverDynamicVariableTextbox>(8);
                builder.AddComponentParameter(9, "Width", "100%");
                builder.AddComponentParameter(10, "Text", GridTextItem.TextValue);
                // Each change from the textbox replaces TextValue directly on the bound item.
                // Whoever holds the same GridTextItem object sees the edit without any extra
                // notification.
                builder.AddComponentParameter(11, "TextChanged", EventCallback.Factory.Create<string>(this,
                    value => GridTextItem.TextValue = value));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
