/*
 * Lays out one ToolItemCell per grid template, in list order, each given its 1-based position and
 * the shared row flag and delete permission. The cells' update and delete events are forwarded
 * unchanged to this component's own callbacks, so the parent handles every change.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Silver.BusinessEntities;
using Silver.Models;
using Silver.Models.Actions;
using Silver.Models.Template;
using Silver.Models.Dashboard.Grid;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid;

public class ToolItems : SilverSolutionComponentBase
{
    [Parameter]
    public List<IGridTemplateModel> GridTemplates { get; set; }
    [Parameter]
    public EventCallback<KeyValuePair<IGridTemplateModel, bool>> OnGridUpdate { get; set; }
    [Parameter]
    public EventCallback<int> OnGridDelete { get; set; }
    [Parameter]
    public bool IsRow { get; set; } = false;
    [Parameter]
    public bool IsDeleteAble { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        int cellIndex = 1;
        foreach (IGridTemplateModel gridTemplateModel in GridTemplates)
        {
            builder.OpenComponent<ToolItemCell>(0);
            builder.AddAttribute(1, "Index", cellIndex);
            builder.AddAttribute(2, "IsDeleteAble", IsDeleteAble);
            builder.AddAttribute(3, "GridTemplateModel", gridTemplateModel);
            builder.AddAttribute(4, "IsRow", IsRow);
            // Each cell's events are passed straight through, keeping the new/changed flag and the
            // OrderNumber the cell sent.
            builder.AddAttribute(5, "OnGridUpdate", EventCallback.Factory.Create<KeyValuePair<IGridTemplateModel, bool>>(this, gridTemplate => OnGridUpdate.InvokeAsync(gridTemplate)));
            builder.AddAttribute(6, "OnGridDelete", EventCallback.Factory.Create<int>(this, orderNumber => OnGridDelete.InvokeAsync(orderNumber)));
            builder.CloseComponent();
            cellIndex++;
        }
    }

}
