/*
 * Lets the user pick a controller, then one of the lists of that controller's business entity.
 * OnInitialized resolves BusinessEntityName from the stored ControllerName through the injected
 * controller service. ControllerChanged stores a new pick, clears the list name and reruns that
 * lookup, so the second drop-down follows the new entity. The list drop-down is rendered only
 * while a business entity name is known.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.Dashboard.Grid;
using Silver.Services.EditorServices;
using Silver.Blazor.Editor.Components.General.Dropdowns;
using Silver.Blazor.Editor.Components.Solution.BusinessEntityComp;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups
{
    public class GridBusinessEntityListEditPopup : SilverSolutionComponentBase
    {
        [Parameter]
        public GridBusinessEntityList GridBusinessEntityList { get; set; }

        /// <summary>
        /// Null until a controller lookup succeeds, and it hides the list drop-down while null. It
        /// is only ever assigned, never reset, so it keeps the last resolved name.
        /// </summary>
        private string BusinessEntityName;

        [Inject]
        private ISilverControllerEditService silverControllerEs { get; set; }

        /// <summary>
        /// Resolves the entity name on init, and again on each controller pick (ControllerChanged).
        /// </summary>
        protected override void OnInitialized()
        {
            // A null or empty ControllerName skips the lookup entirely, leaving BusinessEntityName
            // as it was.
            if (!string.IsNullOrEmpty(GridBusinessEntityList.ControllerName))
            {
                // Solution comes from SilverSolutionComponentBase. The lookup is by controller
                // name within that solution.
                var controller = silverControllerEs.GetController(Solution, GridBusinessEntityList.ControllerName);

                if (controller != null)
                {
                    // SilverBusinessEntity is dereferenced without a check once a controller is
                    // found.
                    BusinessEntityName = controller.SilverBusinessEntity.BusinessEntityName;
                }
            }
        }

        /// <summary>
        /// A pick finds that controller's business entity and clears the list name of the previous one.
        /// </summary>
        private void ControllerChanged(string value)
        {
            GridBusinessEntityList.ControllerName = value;
            GridBusinessEntityList.BusinessEntityListName = null;
            // Calling OnInitialized reuses its lookup for the new controller. The callback was
            // created with this as receiver, so the component re-renders after this handler and
            // shows or updates the list drop-down.
            OnInitialized();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(2, "style", "width:90%");
            builder.AddMarkupContent(3, "<label class=\"d-flex align-items-center\">Select Controller</label>\n    ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex align-items-center");
            builder.OpenComponent<ControllerDropDownComponent>(6);
            builder.AddAttribute(7, "Value", GridBusinessEntityList.ControllerName);
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, ControllerChanged));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // Only null hides the list picker; an empty name still renders it.
            if (BusinessEntityName != null)
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", " mt-3 d-flex flex-column");
                builder.AddAttribute(11, "style", "width:90%");
                builder.AddMarkupContent(12, "<label class=\"d-flex align-items-center\">Select Controller</label>\n        ");
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "d-flex align-items-center");
                builder.OpenComponent<BusinessEntityListDropDownComponent>(15);
                builder.AddAttribute(16, "BusinessEntityName", BusinessEntityName);
                builder.AddAttribute(17, "Value", GridBusinessEntityList.BusinessEntityListName);
                builder.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value => GridBusinessEntityList.BusinessEntityListName = value));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
    }
}
