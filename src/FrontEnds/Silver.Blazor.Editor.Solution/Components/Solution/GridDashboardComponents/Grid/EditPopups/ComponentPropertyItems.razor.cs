/*
 * Edits one property of a custom grid component by rendering a two-cell table row: a label built
 * from the property's name and type, and an editor picked by that type. Collection, data and
 * business-entity types get a dropdown of action variables, and every other non-empty type gets a
 * dynamic-variable textbox. OnParametersSet calls FillTypes on each parameter change. FillTypes
 * narrows the cascaded ReturnVariables to those whose variable type fits the property, and that
 * list becomes the dropdown's data source. Edits from either editor go through the Value setter,
 * which raises ValueChanged toward the parent.
 */
using Silver.Models.Dashboard.Grid;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.Actions;
using System;
using Silver.Models;
using System.Collections.Generic;
using Silver.Services.EditorServices;
using Silver.Models.Template;
using System.Linq;
using Silver.Blazor.Editor.Components.General;
using Silver.Blazor.Editor.Components.General.SilverVariable;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups;

public class ComponentPropertyItems : SilverSolutionComponentBase
{
    [Parameter]
    public CustomComponentPropertyInfo Property { get; set; }
    /// <summary>
    /// Cascaded from the enclosing grid item; its SourceMethodAction is handed to the dropdown and
    /// also decides whether entity properties get any candidates at all.
    /// </summary>
    [CascadingParameter(Name = "GridComponentItem")]
    public GridComponentItem GridComponentItem { get; set; }
    private SilverParameterType selectedType = SilverParameterType.Text;
    /// <summary>
    /// Candidates offered by the dropdown. It starts empty and is replaced only by FillTypes, so a
    /// type with no matching case keeps whatever list it last held.
    /// </summary>
    private List<ActionVariableMeta> dataSource = new List<ActionVariableMeta>();


    [Inject]
    private ISilverBusinessEntityEditService SBES { get; set; }
    private string businessEntityName = "";
    [Parameter]    
    public EventCallback<string> ValueChanged { get; set; }
    [CascadingParameter(Name = "ReturnVariables")]
    public List<ActionVariableMeta> ReturnVariables { get; set; }
    private string value;
    /// <summary>
    /// Both the parent's binding and the child editors' callbacks assign through this setter.
    /// ValueChanged fires only when the text actually differs, and the returned task is not
    /// awaited.
    /// </summary>
    [Parameter]
    public string Value
    {
        get { return value; }
        set
        {
            if (this.value != value)
            {
                this.value = value;
                ValueChanged.InvokeAsync(value);
            }
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "td");
        builder.AddContent(1, Property.Name + " (" + Property.PropertyTypeName + ")");
        // Entity properties also show which entity type they expect, in brackets after the
        // property type.
        if (Property.PropertyTypeName == "SilverBusinessEntity" || Property.PropertyTypeName == "SilverBusinessEntityList")
        {
            builder.OpenElement(2, "span");
            builder.AddContent(3, "(" + Property.BusinessEntityType + ")");
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(4, "\n");

        builder.OpenElement(5, "td");
        if (!string.IsNullOrEmpty(Property.PropertyTypeName))
        {
            // The six names below must match the FillTypes cases that build dataSource. Any other
            // type, including Bool, falls to the textbox.
            switch (Property.PropertyTypeName)
            {
                case "TextArray":
                case "NumberArray":
                case "Data":
                case "DataTable":
                case "SilverBusinessEntity":
                case "SilverBusinessEntityList":
                    builder.OpenComponent<ActionVariableDropdownList>(6);
                    builder.AddAttribute(7, "Action", GridComponentItem.SourceMethodAction);
                    builder.AddAttribute(8, "DataSource", dataSource);
                    builder.AddAttribute(9, "Value", Value);
                    // Routing the new value through Value, rather than the field, is what notifies
                    // the parent.
                    builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => Value = newValue));
                    builder.CloseComponent();
                    break;
                default:
                    builder.OpenComponent<SilverDynamicVariableTextbox>(11);
                    builder.AddAttribute(12, "Text", Value);
                    builder.AddAttribute(13, "TextChanged", EventCallback.Factory.Create<string>(this, newValue => Value = newValue));
                    builder.CloseComponent();
                    break;
            }
        }
        else
        {
            // A property whose type name is null or empty gets a notice instead of an editor.
            builder.AddMarkupContent(14, "<div><strong>Undetected type </strong></div>");
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Runs before each render that follows a parameter change, so the candidate list tracks the
    /// current ReturnVariables and Property.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (!string.IsNullOrEmpty(Property.PropertyTypeName))
        {

            FillTypes(Property.PropertyTypeName);
        }
    }
    private void FillTypes(string parameterType)
    {
        switch (parameterType)
        {
            case "TextArray":
                dataSource = ReturnVariables.Where(x => x.Type == ActionVariableTypes.TextArray).ToList();
                break;
            case "DataTable":
                dataSource = ReturnVariables.Where(x => x.Type == ActionVariableTypes.DataTable).ToList();
                break;
            case "Data":
                // A "Data" property accepts three variable kinds: a Data, a DataList or a
                // DataArray variable would all be listed.
                dataSource = ReturnVariables.Where(x => x.Type == ActionVariableTypes.Data || x.Type == ActionVariableTypes.DataList || x.Type == ActionVariableTypes.DataArray).ToList();
                break;
            case "Bool":
                dataSource = ReturnVariables.Where(x => x.Type == ActionVariableTypes.Bool).ToList();
                break;
            case "NumberArray":
                dataSource = ReturnVariables.Where(x => x.Type == ActionVariableTypes.NumberArray).ToList();
                break;
            case "SilverBusinessEntity":
                // With no source action, dataSource is left as it was, which is the initial empty
                // list unless an earlier pass filled it.
                if (GridComponentItem.SourceMethodAction != null)
                {
                    dataSource = ReturnVariables.Where(x => x.Type == ActionVariableTypes.Entity).ToList();
                    // With BusinessEntityType "Order", only Entity variables whose
                    // BusinessEntityName is "Order" stay. An empty BusinessEntityType keeps every
                    // Entity variable.
                    if (!string.IsNullOrEmpty(Property.BusinessEntityType))
                    {
                        dataSource = dataSource.Where(x => x.BusinessEntityName == Property.BusinessEntityType).ToList();
                    }
                }
              
                break;
            case "SilverBusinessEntityList":
                if (GridComponentItem.SourceMethodAction != null)
                {
                    dataSource = ReturnVariables.Where(x => x.Type == ActionVariableTypes.EntityList).ToList();
                    if (!string.IsNullOrEmpty(Property.BusinessEntityType))
                    {
                        dataSource = dataSource.Where(x => x.BusinessEntityName == Property.BusinessEntityType).ToList();
                    }
                }
                break;
        }
    }

}
