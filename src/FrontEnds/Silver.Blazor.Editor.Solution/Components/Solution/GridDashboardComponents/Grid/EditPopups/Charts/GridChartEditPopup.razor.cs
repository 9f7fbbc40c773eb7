/*
 * Edits a grid chart item's data source and the columns used as chart categories and series. Each
 * parameter update fills in a missing item or list and looks up the selected source among the
 * cascaded return variables by ID. Picking a new source resets both column lists. The columns
 * offered come from a lookup's columns or a business entity's properties, depending on the
 * variable's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Newtonsoft.Json;
using Silver.Blazor.Editor.Components.General;
using Silver.Models.Actions;
using Silver.Models.Dashboard.Grid;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.EditModel.Lookup;
using Silver.Services;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.DropDowns;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.Charts
{
    public partial class GridChartEditPopup : SilverSolutionComponentBase
    {
        [Parameter] public GridChartItem GridChartItem { get; set; }

        [CascadingParameter(Name = "ReturnVariables")] public List<ActionVariableMeta> ReturnVariables { get; set; } = new();

        [Inject] private IActionService actionService { get; set; }
        [Inject] private ILookupEditService lookupEditService { get; set; }
        [Inject] private IActionEditService actionEditService { get; set; }

        /// <summary>
        /// Return variable matching GridChartItem.Source; null when there is no source or no ID
        /// matches, so no columns are offered.
        /// </summary>
        private Silver.Models.Actions.ActionVariableMeta? avMeta;

        /// <summary>
        /// Runs on every parameter update, so null values from the parent are replaced before the
        /// markup binds to them.
        /// </summary>
        protected override Task OnParametersSetAsync()
        {
            GridChartItem ??= new GridChartItem();
            GridChartItem.ChartCategories ??= new List<string>();
            GridChartItem.ChartSeries ??= new List<string>();

            if (!string.IsNullOrEmpty(GridChartItem.Source))
            {
                avMeta = ReturnVariables
                    ?.FirstOrDefault(av => av.ID == GridChartItem.Source);
            }
            else
            {
                avMeta = null;
            }

            return Task.CompletedTask;
        }

        private List<string> GetAvailableColumns()
        {
            if(avMeta == null) return new List<string>();

            // LookupList variables offer their named lookup's columns, BusinessEntity variables
            // offer entity properties, and any other type offers none.
            if (avMeta.Type == ActionVariableTypes.LookupList)
            {
                return GetLookUpColumns(avMeta);
            }
            else if (avMeta.Type == ActionVariableTypes.BusinessEntity)
            {
                return actionEditService.GetSourceActionBusinessEntityProperties(Solution, avMeta)?.ToList() ?? new List<string>();
            }

            return new List<string>();
        }

        private List<string> GetLookUpColumns(Silver.Models.Actions.ActionVariableMeta? av)
        {
            // Gives an empty list when the variable or its LookupName is null, and also when the
            // lookup is not found.
            if(av?.LookupName == null)
            {
                return new List<string>();
            }

            var lookup = lookupEditService.GetLookup(Solution, av.LookupName);
            return lookup?.GetColumns() ?? new List<string>();
        }

        private Task ReturnSelected(ActionVariableMeta av)
        {
            avMeta = av;
            GridChartItem.Source = av?.ID;
            // Both lists are cleared so no selections from the previous source carry over;
            // StateHasChanged then refreshes the column choices.
            GridChartItem.ChartCategories = new List<string>();
            GridChartItem.ChartSeries = new List<string>();
            StateHasChanged();
            return Task.CompletedTask;
        }

        private Task OnChartCategoriesChanged(List<string> value)
        {
            // A null selection is stored as an empty list, keeping ChartCategories non-null.
            GridChartItem.ChartCategories = value ?? new List<string>();
            Console.WriteLine($"CATEGORIES:");
            Console.WriteLine(JsonConvert.SerializeObject(GridChartItem.ChartCategories));
            return Task.CompletedTask;
        }

        private Task OnChartSeriesChanged(List<string> value)
        {
            // Same null-to-empty rule as for categories.
            GridChartItem.ChartSeries = value ?? new List<string>();
            return Task.CompletedTask;
        }

    }
}
