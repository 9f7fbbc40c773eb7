/*
 * Builds a two-column editor for an accumulation chart item by writing the Blazor render tree by
 * hand. The left column holds inputs that write straight into the properties of
 * GridAccumulationChartItem, and the right column shows a preview of that same object. A source
 * picker lists the cascaded return variables of type Lookup or BusinessEntity. Choosing one goes
 * through ReturnSelected, which records the variable, sets Source and loads its column names.
 * OnParametersSet rebuilds the same state from an existing Source, and the column pickers appear
 * only once that variable is known. Helper methods emit the repeated label-and-control blocks,
 * each inside its own render-tree region.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Components.General.Dashboard;
using Silver.Blazor.Editor.Components.General;
using Silver.Models.Actions;
using Silver.Models.Dashboard.Grid;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.Charts;

public class GridAccumulationChartEditPopup : SilverSolutionComponentBase
{
    /// <summary>
    /// Return variable currently chosen as the chart source. It stays null until one is picked, or
    /// when Source matches no ID in ReturnVariables. Every column picker is rendered only when it
    /// is non-null.
    /// </summary>
    private ActionVariableMeta avMeta;
    /// <summary>
    /// Column names offered by every column dropdown. Both paths that set avMeta also reload this
    /// list, so it is filled whenever the pickers are visible. It is never null there, because
    /// LoadProperties returns an empty list rather than null.
    /// </summary>
    private List<string> columns;

    /// <summary>
    /// Supplied by an ancestor through the cascading value named "ReturnVariables". It is filtered
    /// for the source picker and searched by ID in OnParametersSet.
    /// </summary>
    [CascadingParameter(Name = nameof(ReturnVariables))]
    public List<ActionVariableMeta> ReturnVariables { get; set; } = default!;
    /// <summary>
    /// Edited in place: every ValueChanged callback below assigns into this object, and the preview
    /// receives the same reference.
    /// </summary>
    [Parameter] public GridAccumulationChartItem GridAccumulationChartItem { get; set; } = default!;

    /// <summary>
    /// Sequence numbers in this method are fixed literals, with gaps left where a helper call
    /// stands in for a whole block. Each helper opens a region at the number it is given, so its
    /// inner numbering starts again at 0 without clashing with the numbers here.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "w-50");
        // The source picker only appears when a method action with a non-empty MethodId is
        // attached.
        if (GridAccumulationChartItem.SourceMethodAction != null && !string.IsNullOrEmpty(GridAccumulationChartItem.SourceMethodAction.MethodId))
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(6, "style", "width:90%");
            builder.AddMarkupContent(7, "<label class=\"d-flex align-items-center\">Select Method Return :</label>");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "d-flex align-items-center");
            builder.OpenComponent<ActionVariableDropdownList>(10);
            builder.AddComponentParameter(11, "Action", (IAction)GridAccumulationChartItem.SourceMethodAction);
            // Only Lookup and BusinessEntity variables are offered, because LoadProperties yields
            // columns only for those two types. Any other type would leave the column pickers
            // empty.
            builder.AddComponentParameter(12, "DataSource", ReturnVariables
                .Where(x => x.Type == ActionVariableTypes.Lookup || x.Type == ActionVariableTypes.BusinessEntity)
                .ToList());
            builder.AddComponentParameter(13, "PlaceHolder", "Select Return");
            // Two callbacks both write Source. ValueChanged only stores the ID string, while
            // OnInputSelect goes through ReturnSelected, which also sets avMeta and reloads the
            // columns.
            builder.AddComponentParameter(14, "OnInputSelect", EventCallback.Factory.Create<ActionVariableMeta>(this, ReturnSelected));
            builder.AddComponentParameter(15, "Value", GridAccumulationChartItem.Source);
            builder.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => GridAccumulationChartItem.Source = value));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
        // The rest of the settings appear only after a source is chosen; otherwise the "Method not
        // selected" message is shown instead.
        if (!string.IsNullOrEmpty(GridAccumulationChartItem.Source))
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(19, "style", "width:90%");
            builder.AddMarkupContent(20, "<h3 class=\"mb-0\">General</h3>");

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", " mt-3 d-flex ");
            builder.AddAttribute(23, "style", "width:100%");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "w-50");
            builder.AddMarkupContent(26, "<label class=\"d-flex align-items-center\">Chart Type :</label>");
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "d-flex align-items-center mx-2");
            builder.OpenComponent<SfDropDownList<AccumulationChartTypes, string>>(29);
            // The items are the enum member names as strings, while Value and ValueChanged carry
            // the AccumulationChartTypes enum itself.
            builder.AddComponentParameter(30, "DataSource", Enum.GetNames(typeof(AccumulationChartTypes)).ToList());
            builder.AddComponentParameter(31, "Value", GridAccumulationChartItem.ChartType);
            // Each callback is created with this component as its receiver, so Blazor re-renders
            // this ComponentBase-derived component after the setter runs. This is how sections
            // that depend on ChartType, ShowLabel and similar values appear or vanish at once.
            builder.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<AccumulationChartTypes>(this, value => GridAccumulationChartItem.ChartType = value));
            // The expression names the bound property in the same way that @bind-Value would in
            // Razor markup.
            builder.AddComponentParameter(33, "ValueExpression", (Expression<Func<AccumulationChartTypes>>)(() => GridAccumulationChartItem.ChartType));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // If Source holds an ID that no cascaded return variable has, avMeta is null and the
            // Title and Y column pickers are hidden.
            if (avMeta != null)
            {
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", " mt-3 d-flex ");
                builder.AddAttribute(36, "style", "width:100%");
                AddColumnDropDown(builder, 37, "Title Column:", GridAccumulationChartItem.TitleColumn,
                    value => GridAccumulationChartItem.TitleColumn = value, () => GridAccumulationChartItem.TitleColumn);
                AddColumnDropDown(builder, 49, "Y Column Name :", GridAccumulationChartItem.ValueColumn,
                    value => GridAccumulationChartItem.ValueColumn = value, () => GridAccumulationChartItem.ValueColumn);
                builder.CloseElement();
            }

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", " mt-3 d-flex");
            builder.AddAttribute(62, "style", "width:100%");
            // Gap ratio is editable only for Funnel charts. It is limited to 0 through 1 in steps
            // of 0.05, so one click from 0.1 gives 0.15.
            if (GridAccumulationChartItem.ChartType == AccumulationChartTypes.Funnel)
            {
                builder.OpenElement(63, "div");
                builder.AddAttribute(64, "class", "w-50");
                builder.AddMarkupContent(65, "<label class=\"d-flex align-items-center\">Gap Ratio :</label>");
                builder.OpenElement(66, "div");
                builder.AddAttribute(67, "class", "d-flex align-items-center mx-2");
                builder.OpenComponent<SfNumericTextBox<double>>(68);
                builder.AddComponentParameter(69, "Min", 0d);
                builder.AddComponentParameter(70, "Max", 1d);
                builder.AddComponentParameter(71, "Step", 0.05);
                builder.AddComponentParameter(72, "Value", GridAccumulationChartItem.GapRatio);
                builder.AddComponentParameter(73, "ValueChanged", EventCallback.Factory.Create<double>(this, value => GridAccumulationChartItem.GapRatio = value));
                builder.AddComponentParameter(74, "ValueExpression", (Expression<Func<double>>)(() => GridAccumulationChartItem.GapRatio));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(76, "div");
            builder.AddAttribute(77, "class", " mt-3 d-flex");
            builder.AddAttribute(78, "style", "width:100%");
            AddSwitch(builder, 79, "MouseMove Border:", "d-flex align-items-center ms-1 w-50", GridAccumulationChartItem.EnableBorderOnMouseMove,
                value => GridAccumulationChartItem.EnableBorderOnMouseMove = value, () => GridAccumulationChartItem.EnableBorderOnMouseMove);
            AddSwitch(builder, 89, "Enable Animation:", "d-flex align-items-center ms-1 w-50", GridAccumulationChartItem.EnableAnimation,
                value => GridAccumulationChartItem.EnableAnimation = value, () => GridAccumulationChartItem.EnableAnimation);
            builder.CloseElement();

            builder.OpenElement(99, "div");
            builder.AddAttribute(100, "class", " mt-3 d-flex");
            builder.AddAttribute(101, "style", "width:100%");
            // The row div is still emitted for non-Pie types, so it stays in place as an empty row
            // and only the rotation switch is conditional.
            if (GridAccumulationChartItem.ChartType == AccumulationChartTypes.Pie)
            {
                AddSwitch(builder, 102, "Enable Rotation:", "d-flex align-items-center ms-1 w-50", GridAccumulationChartItem.EnableRotation,
                    value => GridAccumulationChartItem.EnableRotation = value, () => GridAccumulationChartItem.EnableRotation);
            }
            builder.CloseElement();

            // Inner radius runs from 0 to 100 in steps of 5, with large ticks every 10. Both
            // angles run from 0 to 360 in steps of 10, with large ticks at 0, 90, 180, 270 and 360
            // and small ticks every 30.
            if (GridAccumulationChartItem.ChartType == AccumulationChartTypes.Pie)
            {
                AddSlider(builder, 111, "InnerRadius:", 100d, 5d, 10d, 5d, GridAccumulationChartItem.InnerRadius,
                    value => GridAccumulationChartItem.InnerRadius = value, () => GridAccumulationChartItem.InnerRadius);
                AddSlider(builder, 136, "Start Angle:", 360d, 10d, 90d, 30d, GridAccumulationChartItem.StartAngle,
                    value => GridAccumulationChartItem.StartAngle = value, () => GridAccumulationChartItem.StartAngle);
                AddSlider(builder, 162, "End Angle:", 360d, 10d, 90d, 30d, GridAccumulationChartItem.EndAngle,
                    value => GridAccumulationChartItem.EndAngle = value, () => GridAccumulationChartItem.EndAngle);
            }
            // Closes the "General" section div opened after the Source check; every row between
            // open and close in pairs.
            builder.CloseElement();

            builder.OpenElement(187, "div");
            builder.AddAttribute(188, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(189, "style", "width:90%");
            builder.AddMarkupContent(190, "<h3 class=\"mb-0\">Label  </h3>");

            builder.OpenElement(191, "div");
            builder.AddAttribute(192, "class", " mt-3 d-flex");
            builder.AddAttribute(193, "style", "width:100%");
            // The label column picker has the same avMeta precondition as the other column
            // pickers, while the Label Position dropdown beside it always shows.
            if (avMeta != null)
            {
                AddColumnDropDown(builder, 194, "Title Column:", GridAccumulationChartItem.LabelColumn,
                    value => GridAccumulationChartItem.LabelColumn = value, () => GridAccumulationChartItem.LabelColumn);
            }
            builder.OpenElement(205, "div");
            builder.AddAttribute(206, "class", "w-50");
            builder.AddMarkupContent(207, "<label class=\"d-flex align-items-center\">Label Position:</label>");
            builder.OpenElement(208, "div");
            builder.AddAttribute(209, "class", "d-flex align-items-center mx-2");
            builder.OpenComponent<SfDropDownList<AccumulationLabelPosition, string>>(210);
            // As with ChartType, the items are enum member names while the bound value is
            // AccumulationLabelPosition.
            builder.AddComponentParameter(211, "DataSource", Enum.GetNames(typeof(AccumulationLabelPosition)).ToList());
            builder.AddComponentParameter(212, "Value", GridAccumulationChartItem.LabelPosition);
            builder.AddComponentParameter(213, "ValueChanged", EventCallback.Factory.Create<AccumulationLabelPosition>(this, value => GridAccumulationChartItem.LabelPosition = value));
            builder.AddComponentParameter(214, "ValueExpression", (Expression<Func<AccumulationLabelPosition>>)(() => GridAccumulationChartItem.LabelPosition));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(216, "div");
            builder.AddAttribute(217, "class", " mt-3 d-flex");
            builder.AddAttribute(218, "style", "width:100%");
            AddSwitch(builder, 219, "Show Label:", "d-flex align-items-center w-50", GridAccumulationChartItem.ShowLabel,
                value => GridAccumulationChartItem.ShowLabel = value, () => GridAccumulationChartItem.ShowLabel);
            AddSwitch(builder, 229, "Text Wrap:", "d-flex align-items-center ms-1 w-50", GridAccumulationChartItem.TextWrap,
                value => GridAccumulationChartItem.TextWrap = value, () => GridAccumulationChartItem.TextWrap);
            builder.CloseElement();

            builder.OpenElement(239, "div");
            builder.AddAttribute(240, "class", " mt-3 d-flex");
            builder.AddAttribute(241, "style", "width:100%");
            AddSwitch(builder, 242, "Show Legends:", "d-flex align-items-center ms-1 w-50", GridAccumulationChartItem.ShowLegends,
                value => GridAccumulationChartItem.ShowLegends = value, () => GridAccumulationChartItem.ShowLegends);
            // The format box is shown only while ShowLabel is true; switching Show Label off hides
            // it, but the stored Format is kept.
            if (GridAccumulationChartItem.ShowLabel)
            {
                builder.OpenElement(251, "div");
                builder.AddAttribute(252, "class", "w-50 d-flex");
                builder.AddMarkupContent(253, "<label class=\"d-flex align-items-center\">Format:</label>");
                builder.OpenElement(254, "div");
                builder.AddAttribute(255, "class", "d-flex align-items-center ms-2");
                builder.OpenComponent<SfTextBox>(256);
                builder.AddComponentParameter(257, "Value", GridAccumulationChartItem.Format);
                builder.AddComponentParameter(258, "ValueChanged", EventCallback.Factory.Create<string>(this, value => GridAccumulationChartItem.Format = value));
                builder.AddComponentParameter(259, "ValueExpression", (Expression<Func<string>>)(() => GridAccumulationChartItem.Format));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            // Closes the "Label" section div.
            builder.CloseElement();
        }
        else
        {
            // Shown in place of all the settings while Source is null or empty.
            builder.AddMarkupContent(260, "<div class=\"mt-3\" style=\"width:90%\">\n                Method not selected .\n            </div>");
        }
        // Closes the left w-50 column.
        builder.CloseElement();

        builder.OpenElement(262, "div");
        builder.AddAttribute(263, "class", "w-50");
        // Preview mode is always on here. Because the preview gets the same item instance, each
        // re-render after an edit shows the changed settings.
        builder.OpenComponent<GridAccumulationChartView>(264);
        builder.AddComponentParameter(265, "GridAccumulationChartItem", GridAccumulationChartItem);
        builder.AddComponentParameter(266, "PreviewMode", true);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Emits one labelled, filterable string dropdown over the columns field. The value is passed
    /// in, and edits are written back through setter, which is wrapped as an EventCallback on this
    /// component. Sequences 0 to 10 are local to the region opened at the given number, so a call
    /// needs only one free outer number.
    /// </summary>
    private void AddColumnDropDown(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setter, Expression<Func<string>> expression)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-50 ");
        builder.AddMarkupContent(2, $"<label class=\"d-flex align-items-center\">{label}</label>");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "d-flex align-items-center mx-2");
        builder.OpenComponent<SfDropDownList<string, string>>(5);
        builder.AddComponentParameter(6, "DataSource", columns);
        builder.AddComponentParameter(7, "AllowFiltering", true);
        builder.AddComponentParameter(8, "Value", value);
        builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, setter));
        builder.AddComponentParameter(10, "ValueExpression", expression);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Emits a label and an SfSwitch bound through Checked, CheckedChanged and CheckedExpression.
    /// switchClass styles only the switch container; the outer row always uses "w-50 d-flex". Like
    /// the other helpers, it numbers its frames inside a region.
    /// </summary>
    private void AddSwitch(RenderTreeBuilder builder, int sequence, string label, string switchClass, bool value, Action<bool> setter, Expression<Func<bool>> expression)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-50 d-flex");
        builder.AddMarkupContent(2, $"<div class=\"d-flex align-items-center w-50\">{label}</div>");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", switchClass);
        builder.OpenComponent<SfSwitch<bool>>(5);
        builder.AddComponentParameter(6, "Checked", value);
        builder.AddComponentParameter(7, "CheckedChanged", EventCallback.Factory.Create<bool>(this, setter));
        builder.AddComponentParameter(8, "CheckedExpression", expression);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Emits a labelled integer slider with Min fixed at 0. max and step set the range and
    /// increment, while largeStep and smallStep only place the tick marks. The value is int but the
    /// bounds are doubles, so a caller passing a fractional step could produce values the int
    /// binding cannot hold exactly.
    /// </summary>
    private void AddSlider(RenderTreeBuilder builder, int sequence, string label, double max, double step, double largeStep, double smallStep,
        int value, Action<int> setter, Expression<Func<int>> expression)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", " mt-3 d-flex flex-column");
        builder.AddAttribute(2, "style", "width:100%");
        builder.AddMarkupContent(3, $"<label class=\"d-flex align-items-center\">{label}</label>");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "d-flex align-items-center mx-2");
        builder.OpenComponent<SfSlider<int>>(6);
        builder.AddComponentParameter(7, "Type", SliderType.Default);
        builder.AddComponentParameter(8, "Min", 0d);
        builder.AddComponentParameter(9, "Max", max);
        builder.AddComponentParameter(10, "Step", step);
        builder.AddComponentParameter(11, "Value", value);
        builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<int>(this, setter));
        builder.AddComponentParameter(13, "ValueExpression", expression);
        // The child content gets its own builder, so its sequence numbers start at 0
        // independently. largeStep and smallStep are captured from this call.
        builder.AddComponentParameter(14, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<SliderTicks>(0);
            // Ticks are drawn on both sides of the track, small ticks included, and the tooltip
            // stays visible.
            content.AddComponentParameter(1, "Placement", Syncfusion.Blazor.Inputs.Placement.Both);
            content.AddComponentParameter(2, "LargeStep", largeStep);
            content.AddComponentParameter(3, "SmallStep", smallStep);
            content.AddComponentParameter(4, "ShowSmallTicks", true);
            content.CloseComponent();
            content.OpenComponent<SliderTooltip>(5);
            content.AddComponentParameter(6, "ShowOn", TooltipShowOn.Auto);
            content.AddComponentParameter(7, "IsVisible", true);
            content.AddComponentParameter(8, "Placement", TooltipPlacement.Before);
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Runs whenever the parent supplies parameters and reloads the columns through the edit
    /// services each time. When Source is empty, avMeta and columns keep whatever they held before.
    /// When Source matches no variable, avMeta becomes null and columns an empty list.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (!string.IsNullOrEmpty(GridAccumulationChartItem.Source))
        {
            avMeta = ReturnVariables.FirstOrDefault(av => av.ID == GridAccumulationChartItem.Source);
            columns = LoadProperties(avMeta);
        }
    }

    /// <summary>
    /// Returns an empty list for a null variable, a missing lookup or entity name, or any type
    /// other than Lookup or BusinessEntity. It also returns an empty list for a lookup the service
    /// does not find. For a business entity, the property names of every base entity are joined in
    /// order, and a name shared by two base entities appears twice.
    /// </summary>
    private List<string> LoadProperties(ActionVariableMeta av)
    {
        if (av == null)
            return new List<string>();
        if (av.Type == ActionVariableTypes.Lookup)
        {
            if (av?.LookupName == null)
                return new List<string>();
            var lookup = lookupEditService.GetLookup(Solution, av.LookupName);
            return lookup?.GetColumns() ?? new List<string>();
        }
        else if (av.Type == ActionVariableTypes.BusinessEntity)
        {
            if (av?.BusinessEntityName == null)
                return new List<string>();
            var be = businessEntityEs.Get(Solution, av.BusinessEntityName);
            // SelectMany flattens each base entity's property list into one sequence. For example,
            // bases with [Id, Name] and [Amount] give [Id, Name, Amount].
            return be.BaseEntities.SelectMany(x => x.Properties.Property.Select(c => c.Name)).ToList();
        }
        else
        {
            return new List<string>();
        }
    }
    
    /// <summary>
    /// Called by the source picker. av must be non-null because its ID is read, and the item's
    /// Source is overwritten with that ID. The three assignments keep avMeta, Source and columns
    /// consistent, and StateHasChanged redraws the now-enabled settings.
    /// </summary>
    private void ReturnSelected(ActionVariableMeta av)
    {
        avMeta = av;
        GridAccumulationChartItem.Source = av.ID;
        columns = LoadProperties(avMeta);
        StateHasChanged();
    }
    
    
    /// <summary>
    /// These two services back LoadProperties: the entity service for BusinessEntity variables and
    /// the lookup service for Lookup variables.
    /// </summary>
    [Inject] private IBusinessEntityEditService businessEntityEs { get; set; } = default!;
    [Inject] private ILookupEditService lookupEditService { get; set; } = default!;
    [Inject] private IActionEditService actionEditService { get; set; } = default!;


   
    int[] chartRange = new int[] { 0, 360 };




}
