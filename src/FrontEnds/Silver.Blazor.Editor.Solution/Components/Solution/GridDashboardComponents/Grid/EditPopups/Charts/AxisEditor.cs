/*
 * Renders a form with a single drop-down for choosing a chart axis value type and writes the
 * choice into the bound ChartAxis as a string. The options are the names of Syncfusion's chart
 * ValueType enum. A selection updates Axis.ValueType through the two-way binding and through the
 * OnValueSelect handler, and only that handler notifies the parent via OnValueChange.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Newtonsoft.Json;
using Silver.Models.Dashboard.Grid;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Silver.Models;
using ValueType = Syncfusion.Blazor.Charts.ValueType;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.Charts;

public class AxisEditor : SilverSolutionComponentBase
{
    /// <summary>
    /// Sequence numbers are fixed per source position so Blazor's diff can match frames between
    /// renders, so don't reuse or renumber them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "silver-form-grid");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "silver-field");
        builder.AddMarkupContent(4, "<label>Value Type</label>\n        ");
        builder.OpenComponent<SfDropDownList<string, string>>(5);
        builder.AddComponentParameter(6, "DataSource", (IEnumerable<string>)ValueTypes);
        // Axis must be set before the first render, because a null Axis throws here.
        builder.AddComponentParameter(7, "Value", Axis.ValueType);
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Axis.ValueType = value));
        builder.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => Axis.ValueType));
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenComponent<DropDownListEvents<string, string>>(11);
            // Fires on each drop-down selection, separately from ValueChanged, which may come
            // after it; the selected value is stored first, so the host reads the new one.
            childBuilder.AddComponentParameter(12, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, args => { Axis.ValueType = args.ItemData; return OnValueChange.InvokeAsync(); }));
            childBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    [Parameter]
    public EventCallback OnValueChange { get; set; }

    /// <summary>
    /// Built once per component instance, so each stored ValueType string equals an enum member
    /// name.
    /// </summary>
    private List<string> ValueTypes = Enum.GetNames<ValueType>().ToList();

    [Parameter]
    public ChartAxis Axis { get; set; }
}
