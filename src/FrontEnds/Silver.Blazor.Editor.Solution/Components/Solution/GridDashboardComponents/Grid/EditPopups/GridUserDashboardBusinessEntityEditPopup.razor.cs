/*
 * Edits a grid's user-dashboard business entity: which return value of the source method supplies
 * the entity, and which card template displays it. Until SourceMethodAction exists with a
 * non-empty MethodId, only a "Method not selected" notice is shown. Once a method is chosen, one
 * dropdown lists the cascaded return variables of business-entity type and stores the chosen ID in
 * Source. A card-template dropdown then writes TemplateID; its templates are scoped by the
 * cascaded BSE, or else by the selected return variable's entity.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Components.General;
using Silver.Blazor.Editor.Components.Solution.Cards.Utils;
using Silver.Models.Actions;
using Silver.Models.Dashboard.Grid;
using Silver.Models.EditModel.BusinessEntity;
using Syncfusion.Blazor.DropDowns;


namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups
{
    public class GridUserDashboardBusinessEntityEditPopup : SilverSolutionComponentBase
    {
        [Parameter]
        public GridUserDashboardBusinessEntityItem UserDashboardBusinessEntity { get; set; }

        [CascadingParameter(Name = "IsViewMode")]
        public bool IsViewMode { get; set; }

        [CascadingParameter(Name = "ReturnVariables")]
        public List<ActionVariableMeta> ReturnVariables { get; set; }

        [CascadingParameter(Name = "BSE")]
        public BusinessEntityEditModel BSE { get; set; }

        /// <summary>
        /// Records the chosen method on the item, creating the MethodCallerAction on first use so
        /// that MethodId can be set. Once MethodId is non-empty, BuildRenderTree shows the return
        /// and template pickers instead of the notice.
        /// </summary>
        private void SourceMethodSelected(MethodAction methodAction)
        {
            if (UserDashboardBusinessEntity.SourceMethodAction == null)
            {
                UserDashboardBusinessEntity.SourceMethodAction = new MethodCallerAction();
            }

            UserDashboardBusinessEntity.SourceMethodAction.MethodId = methodAction.ActionId;
        }
        private void ReturnSelect(SelectEventArgs<ActionVariableMeta> args)
        {
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A missing action and an empty MethodId both count as no method chosen. The early
            // return means ReturnVariables and BSE are not read on that path.
            if (UserDashboardBusinessEntity.SourceMethodAction == null
                || string.IsNullOrEmpty(UserDashboardBusinessEntity.SourceMethodAction.MethodId))
            {
                builder.AddMarkupContent(0, "<div class=\"mt-3\" style=\"width:90%\">\n        Method not selected .\n    </div>");
                return;
            }

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(3, "style", "width:90%");
            builder.AddMarkupContent(4, "<label class=\"d-flex align-items-center\">Select Return Value :</label>");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "d-flex align-items-center");
            builder.OpenComponent<ActionVariableDropdownList>(7);
            builder.AddComponentParameter(8, "Action", (IAction)UserDashboardBusinessEntity.SourceMethodAction);
            // Only return variables whose Type is BusinessEntity are offered. ReturnVariables must
            // be non-null on this path, because Where is called on it directly.
            builder.AddComponentParameter(9, "DataSource",
                ReturnVariables.Where(av => av.Type == ActionVariableTypes.BusinessEntity).ToList());
            builder.AddComponentParameter(10, "PlaceHolder", "Select Return");
            // Source holds the ID of the chosen return variable. The template dropdown below
            // matches that ID against ReturnVariables to find the variable's entity name.
            builder.AddComponentParameter(11, "Value", UserDashboardBusinessEntity.Source);
            builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this,
                value => UserDashboardBusinessEntity.Source = value));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(15, "style", "width:90%");
            builder.AddMarkupContent(16, "<label class=\"d-flex align-items-center\">Select Template :</label>");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "d-flex align-items-center");
            builder.OpenComponent<CardDropDownComponent>(19);
            // The card templates are scoped to the cascaded business entity's Name; with no BSE
            // cascaded (user dashboards), to the entity of the chosen return value.
            builder.AddComponentParameter(20, "BusinessEntityName", BSE?.Name ?? ReturnVariables.FirstOrDefault(av => av.ID == UserDashboardBusinessEntity.Source)?.BusinessEntityName);
            builder.AddComponentParameter(21, "Value", UserDashboardBusinessEntity.TemplateID);
            // Choosing a template sets only TemplateID. A later change to Source can scope the
            // template list to a different entity but leaves TemplateID as it was.
            builder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<string>(this,
                value => UserDashboardBusinessEntity.TemplateID = value));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
