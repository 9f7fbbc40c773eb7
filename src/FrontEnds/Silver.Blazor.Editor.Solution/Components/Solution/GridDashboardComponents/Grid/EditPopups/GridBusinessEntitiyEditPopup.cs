/*
 * Renders two stacked fields for a grid business-entity tile: a template drop-down scoped to
 * BusinessEntityName, and a switch for including sub-controllers. Both controls write straight
 * into the GridBusinessEntityItem parameter through their change callbacks, so edits land on the
 * caller's object as soon as they happen. The cascaded IsViewMode flag disables only the switch;
 * the drop-down receives no such flag.
 */
using System;
using System.Linq.Expressions;
using Syncfusion.Blazor.Buttons;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.Dashboard.Grid;
using Silver.Blazor.Editor.Components.Solution.Cards.Utils;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups
{
    /// <summary>
    /// GridBusinessEntityItem must be set before the first render, because BuildRenderTree reads
    /// its members with no null check.
    /// </summary>
    public class GridBusinessEntitiyEditPopup : SilverSolutionComponentBase
    {
        [Parameter]
        public GridBusinessEntityItem GridBusinessEntityItem { get; set; }

        [CascadingParameter(Name = "IsViewMode")]
        public bool IsViewMode { get; set; }

        [Parameter]
        public string BusinessEntityName { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(2, "style", "width:90%");
            builder.AddMarkupContent(3, "<label class=\"d-flex align-items-center\">Select Template :</label>\n    ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex align-items-center");
            // The drop-down gets the entity name so it can offer templates for that entity. Its
            // ValueChanged writes the chosen id into TemplateId, and the callback's receiver
            // (this) re-renders afterwards.
            builder.OpenComponent<CardDropDownComponent>(6);
            builder.AddAttribute(7, "BusinessEntityName", BusinessEntityName);
            builder.AddAttribute(8, "Value", GridBusinessEntityItem.TemplateId);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => GridBusinessEntityItem.TemplateId = value));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // Sequence numbers keep rising after the first block closes. Every source position
            // therefore has its own number, which the renderer needs to match elements between
            // renders.
            builder.AddMarkupContent(10, "\n\n");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(13, "style", "width:90%");
            builder.AddMarkupContent(14, "<label class=\"d-flex align-items-center\">Include Subcontroller:</label>\n    ");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "d-flex align-items-center");
            builder.OpenComponent<SfSwitch<bool>>(17);
            // When IsViewMode is true, the switch is shown with its stored value but cannot be
            // toggled.
            builder.AddAttribute(18, "Disabled", IsViewMode);
            builder.AddAttribute(19, "Checked", GridBusinessEntityItem.IncludeSubControllers);
            builder.AddAttribute(20, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => GridBusinessEntityItem.IncludeSubControllers = value));
            // CheckedExpression names the same property that Checked and CheckedChanged bind, as
            // the two-way binding pattern for input components supplies alongside the value and
            // its callback.
            builder.AddAttribute(21, "CheckedExpression", (Expression<Func<bool>>)(() => GridBusinessEntityItem.IncludeSubControllers));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
