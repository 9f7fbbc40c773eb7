/*
 * Renders the subcontroller settings of a grid: a multi-select of the business controller's
 * subcontrollers and a dropdown of view types, both bound to the GridSubControllerItem. When no
 * business entity name is given, only a notice is rendered and neither control appears. The
 * view-type names are rebuilt from the GridSubControllerViewType enum whenever parameters are set.
 * Both controls are disabled in view mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.Dashboard.Grid;
using Silver.Models.EditModel.Controller;
using Syncfusion.Blazor.DropDowns;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups
{
    public class GridSubcontrollerEditPopup : SilverSolutionComponentBase
    {
        [Parameter]
        public GridSubControllerItem SubControllerItem { get; set; }

        [CascadingParameter(Name = "IsViewMode")]
        public bool IsViewMode { get; set; }

        [Parameter]
        public string BusinessEntityName { get; set; }

        [Parameter]
        public BusinessControllerEditModel BCE { get; set; }

        /// <summary>
        /// Holds the member names of GridSubControllerViewType. It starts empty and is filled in
        /// OnParametersSet before the first render reads it.
        /// </summary>
        private List<string> subcontrollersViewType = new List<string>();

        protected override void OnParametersSet()
        {
            // Enum.GetNames returns the names ordered by their underlying values. Regenerating the
            // list on every parameter update guarantees the field is filled before BuildRenderTree
            // runs.
            subcontrollersViewType = Enum.GetNames(typeof(GridSubControllerViewType)).ToList();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A null or empty BusinessEntityName ends rendering after the notice, so BCE and
            // SubControllerItem are not read on this path.
            if (string.IsNullOrEmpty(BusinessEntityName))
            {
                builder.AddMarkupContent(0, "<div class=\" mt-3 d-flex flex-column\" style=\"width:90%\"><label class=\"d-flex align-items-center\">No BusinessEntity selected</label></div>");
                return;
            }

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(3, "style", "width:90%");
            builder.AddMarkupContent(4, "<label class=\"d-flex align-items-center\">Subcontroller:</label>");
            builder.OpenComponent<SfMultiSelect<List<string>, SubController>>(5);
            builder.AddComponentParameter(6, "Enabled", !IsViewMode);
            builder.AddComponentParameter(7, "CssClass", "layout-drops");
            // The options come from BCE.SubControllers. BCE must therefore be set whenever a
            // business entity name is present, because it is dereferenced here without a check.
            builder.AddComponentParameter(8, "DataSource", (IEnumerable<SubController>)BCE.SubControllers);
            // The selection is a list of strings. With the field settings below, each string is a
            // subcontroller's Id, while the list displays its UiName.
            builder.AddComponentParameter(9, "Value", SubControllerItem.SelectedSubControllers);
            builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<List<string>>(this,
                value => SubControllerItem.SelectedSubControllers = value));
            builder.AddComponentParameter(11, "ValueExpression",
                (Expression<Func<List<string>>>)(() => SubControllerItem.SelectedSubControllers));
            // ChildContent carries the MultiSelectFieldSettings, which tell the multi-select which
            // SubController properties supply the visible text and which supply the stored value.
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<MultiSelectFieldSettings>(13);
                childBuilder.AddComponentParameter(14, "Text", "UiName");
                childBuilder.AddComponentParameter(15, "Value", "Id");
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(18, "style", "width:90%");
            builder.AddMarkupContent(19, "<label class=\"d-flex align-items-center\">View Type:</label>");
            // The dropdown is filled from the subcontrollersViewType names, and each change is
            // written to SubControllersViewType on the bound item.
            builder.OpenComponent<SfDropDownList<GridSubControllerViewType, string>>(20);
            builder.AddComponentParameter(21, "Enabled", !IsViewMode);
            builder.AddComponentParameter(22, "CssClass", "layout-drops");
            builder.AddComponentParameter(23, "DataSource", (IEnumerable<string>)subcontrollersViewType);
            builder.AddComponentParameter(24, "Value", SubControllerItem.SubControllersViewType);
            builder.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<GridSubControllerViewType>(this,
                value => SubControllerItem.SubControllersViewType = value));
            builder.AddComponentParameter(26, "ValueExpression",
                (Expression<Func<GridSubControllerViewType>>)(() => SubControllerItem.SubControllersViewType));
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
