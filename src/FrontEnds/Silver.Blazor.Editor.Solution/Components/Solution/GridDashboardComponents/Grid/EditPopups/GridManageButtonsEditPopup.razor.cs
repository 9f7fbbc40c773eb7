/*
 * Renders an editing panel of five labeled on/off switches, one for each button flag on the bound
 * GridManageButtonsItem, laid out as three rows of two half-width cells. Each switch reads the
 * flag's current value and writes changes straight back onto the item through a setter lambda.
 * Every switch is disabled while the cascaded view mode is on. BuildRenderTree builds the rows and
 * hands each switch to RenderSwitch, so all switches share the same markup.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.Dashboard.Grid;
using Syncfusion.Blazor.Buttons;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups
{
    public class GridManageButtonsEditPopup : SilverSolutionComponentBase
    {
        [Parameter]
        public GridManageButtonsItem GridManageButtonsItem { get; set; }

        [CascadingParameter(Name = "IsViewMode")]
        public bool IsViewMode { get; set; }

        [CascadingParameter(Name = "Orientation")]
        public List<string> Orientation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mt-3 d-flex");
            builder.AddAttribute(2, "style", "width:90%");
            // Each switch call gets its own outer sequence number (3, 4, 8, 9, 13). RenderSwitch
            // numbers the markup inside it within a region of its own, so those inner numbers can
            // repeat from call to call.
            RenderSwitch(builder, 3, "Add Button", GridManageButtonsItem.Add,
                value => GridManageButtonsItem.Add = value, () => GridManageButtonsItem.Add);
            RenderSwitch(builder, 4, "Save Button", GridManageButtonsItem.Save,
                value => GridManageButtonsItem.Save = value, () => GridManageButtonsItem.Save);
            builder.CloseElement();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "mt-3 d-flex mt-3");
            builder.AddAttribute(7, "style", "width:90%");
            RenderSwitch(builder, 8, "Save and Copy Button", GridManageButtonsItem.SaveAndCopy,
                value => GridManageButtonsItem.SaveAndCopy = value, () => GridManageButtonsItem.SaveAndCopy);
            RenderSwitch(builder, 9, "Save and New Button", GridManageButtonsItem.SaveAndNew,
                value => GridManageButtonsItem.SaveAndNew = value, () => GridManageButtonsItem.SaveAndNew);
            builder.CloseElement();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "mt-3 d-flex");
            builder.AddAttribute(12, "style", "width:90%");
            RenderSwitch(builder, 13, "Delete Button", GridManageButtonsItem.Delete,
                value => GridManageButtonsItem.Delete = value, () => GridManageButtonsItem.Delete);
            // The last row has only the Delete switch, so this empty half-width cell stands in for
            // a second switch and keeps Delete aligned with the switches above it.
            builder.AddMarkupContent(14, "<div class=\" d-flex w-50\"></div>");
            builder.CloseElement();
        }

        /// <summary>
        /// Emits one label-plus-switch cell that takes half the row. value supplies the current
        /// state and setValue stores a toggled state back on the item. valueExpression names the
        /// same property, following Blazor's Value/ValueChanged/ValueExpression binding trio.
        /// </summary>
        private void RenderSwitch(RenderTreeBuilder builder, int sequence, string label, bool value,
            Action<bool> setValue, Expression<Func<bool>> valueExpression)
        {
            // The region gives the inner sequence numbers 0 to 11 their own scope. Without it,
            // calling this method several times in one render tree would produce clashing sequence
            // numbers for the diff.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", " d-flex w-50");
            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "class", "d-flex align-items-center me-2 w-50");
            builder.AddContent(4, label);
            builder.CloseElement();
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "d-flex align-items-center");
            builder.OpenComponent<SfSwitch<bool>>(7);
            builder.AddComponentParameter(8, "Disabled", IsViewMode);
            builder.AddComponentParameter(9, "Checked", value);
            // The callback is created with this component as its receiver, so the change event is
            // handled in this component's context after setValue stores the new state.
            builder.AddComponentParameter(10, "CheckedChanged", EventCallback.Factory.Create<bool>(this, setValue));
            builder.AddComponentParameter(11, "CheckedExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
