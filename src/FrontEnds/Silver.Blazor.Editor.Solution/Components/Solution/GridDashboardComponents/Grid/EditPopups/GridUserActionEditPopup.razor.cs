/*
 * Lets the user pick which user actions a grid offers, through a filterable multi-select that
 * stores the selected ActionId strings on GridUserActionsItem.SelectedUserActions. OnParametersSet
 * loads the solution's configured actions through ISolutionService and keeps only the entries that
 * are UserAction instances. BuildRenderTree then binds the multi-select to that filtered list and
 * disables it in view mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.Actions;
using Silver.Models.Dashboard.Grid;
using Silver.Services;
using Syncfusion.Blazor.DropDowns;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups
{
    public class GridUserActionEditPopup : SilverSolutionComponentBase
    {
        [Parameter]
        public GridUserActionsItem GridUserActionsItem { get; set; }

        [CascadingParameter(Name = "IsViewMode")]
        public bool IsViewMode { get; set; }

        [CascadingParameter(Name = "Orientation")]
        public List<string> Orientation { get; set; }

        /// <summary>
        /// Serves as the multi-select's data source. It is rebuilt on every parameter update and
        /// holds only actions of type UserAction.
        /// </summary>
        private List<UserAction> availableActions = new List<UserAction>();

        [Inject] private ISolutionService solutionService { get; set; }

        protected override void OnParametersSet()
        {
            // A fresh list is created on each call, so actions loaded for an earlier Solution do
            // not pile up across parameter updates.
            availableActions = new List<UserAction>();
            var Actions=solutionService.GetSolutionConfigurations(Solution).Actions.ToList();
            if (Actions != null)
            {
                foreach (var action in Actions)
                {
                    // The configured actions can be of several kinds. The as cast yields null for
                    // anything that is not a UserAction, and those entries are skipped.
                    UserAction userAction = action as UserAction;
                    if (userAction != null)
                    {
                        availableActions.Add(userAction);
                    }
                }
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(2, "style", "width:90%");
            builder.AddMarkupContent(3, "<label class=\"d-flex align-items-center\">Actions</label>");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex align-items-center");
            builder.OpenComponent<SfMultiSelect<List<string>, UserAction>>(6);
            builder.AddComponentParameter(7, "Enabled", !IsViewMode);
            builder.AddComponentParameter(8, "DataSource", (IEnumerable<UserAction>)availableActions);
            // Filtering adds a search box to the dropdown, so a long action list can be narrowed
            // by typing.
            builder.AddComponentParameter(9, "AllowFiltering", true);
            builder.AddComponentParameter(10, "CssClass", "layout-drops");
            builder.AddComponentParameter(11, "Value", GridUserActionsItem.SelectedUserActions);
            builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<List<string>>(this,
                value => GridUserActionsItem.SelectedUserActions = value));
            builder.AddComponentParameter(13, "ValueExpression",
                (Expression<Func<List<string>>>)(() => GridUserActionsItem.SelectedUserActions));
            // The field settings map each UserAction's Name to the visible text and its ActionId
            // to the stored value, so SelectedUserActions holds action IDs rather than names.
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<MultiSelectFieldSettings>(15);
                childBuilder.AddComponentParameter(16, "Text", "Name");
                childBuilder.AddComponentParameter(17, "Value", "ActionId");
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
