/*
 * Edits one chart series: its data source is an action return variable from the cascaded
 * ReturnVariables, and the column names offered for that source come from either a lookup or a
 * business entity in the current Solution. OnParametersSet and ReturnSelected both resolve the
 * source's metadata and reload columns through LoadProperties, keeping avMeta and columns in step
 * with Serie.Source. Each handler changes the passed series in place and then fires OnValueChange
 * without awaiting it.
 */
using Microsoft.AspNetCore.Components;
using Silver.Models.Actions;
using Silver.Models.Dashboard.Grid;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Services.EditorServices;
using System;
using System.Collections.Generic;
using System.Linq;



namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.Charts
{
    public partial class SerieEditor : SilverSolutionComponentBase
    {        
        /// <summary>
        /// Option lists are the member names of the chart library's enums, one list per dropdown.
        /// </summary>
        private List<string> ChartSeriesTypes = Enum.GetNames(typeof(Syncfusion.Blazor.Charts.ChartSeriesType)).ToList();
        private List<string> LabelPositions = Enum.GetNames(typeof(Syncfusion.Blazor.Charts.LabelPosition)).ToList();
        private List<string> Alignments = Enum.GetNames(typeof(Syncfusion.Blazor.Charts.Alignment)).ToList();
        private List<string> LegendShapes = Enum.GetNames(typeof(Syncfusion.Blazor.Charts.ChartShape)).ToList();




        [Inject] private IBusinessEntityEditService businessEntityEs { get; set; }
        [Inject] private ILookupEditService lookupEditService { get; set; }
        [CascadingParameter(Name = "ReturnVariables")] public List<ActionVariableMeta> ReturnVariables { get; set; }

        [Parameter] public GridAdvanceChartItem AdvanceChartItem { get; set; }
        [Parameter] public string Title { get; set; }
        [Parameter] public bool ShowRemoveButton { get; set; }
        [Parameter] public ChartSerie Serie { get; set; }

        [Parameter] public EventCallback<ChartSerie> OnRemove { get; set; }
        [Parameter] public EventCallback OnValueChange { get; set; }

        private List<string> columns;
        private ActionVariableMeta avMeta;

        protected override void OnParametersSet()
        {
            // With an empty Source, avMeta and columns keep whatever values they already held.
            if (!String.IsNullOrEmpty(Serie.Source))
            {
                // If no return variable has this ID, avMeta is null and LoadProperties returns an
                // empty list.
                this.avMeta = ReturnVariables.FirstOrDefault(av => av.ID == Serie.Source);
                this.columns = LoadProperties(this.avMeta);
            }
        }

        private void OnDataLabelChanged(ChartSerie serie, bool enabled)
        {
            serie.ShowDataLabel = enabled;
            // Enabling keeps an existing label or creates a visible, centered one; disabling
            // clears the label to null.
            serie.Label = enabled ? serie.Label ?? new DataLabel { Visible = true, Alignment = "Center" } : null;

            OnValueChange.InvokeAsync();
        }

        private void ReturnSelected(ActionVariableMeta av)
        {
            this.avMeta = av;
            this.Serie.Source = av.ID;
            this.columns = LoadProperties(this.avMeta);
            this.OnValueChange.InvokeAsync();
        }


        private List<string> LoadProperties(ActionVariableMeta av)
        {
            // Only lookup and business entity variables yield columns; any other type, or a
            // missing name, gives an empty list.
            if (av?.Type == Models.Actions.ActionVariableTypes.LookupObject)
            {
                if (av?.LookupName == null) return new List<string>();

                var lk1 = this.lookupEditService.GetLookup(this.Solution, av.LookupName);
                return lk1?.GetColumns() ?? new List<string>();
            }
            else if (av?.Type == Models.Actions.ActionVariableTypes.BusinessEntity)
            {
                if (av?.BusinessEntityName == null) return new List<string>();

                BusinessEntityEditModel be = this.businessEntityEs.Get(this.Solution, av.BusinessEntityName);

                // Property names of every base entity are flattened in order, with duplicates
                // kept.
                var columns = be.BaseEntities
                    .SelectMany(x => x.Properties.Property.Select(c => c.Name));

                return columns.ToList();
            }


            return new List<string>();
        }


        private void VisibleChange(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            // Acts on the label that OnDataLabelChanged creates when data labels are enabled.
            Serie.Label.Visible = args.Checked;
            this.OnValueChange.InvokeAsync();
        }
    }
}
