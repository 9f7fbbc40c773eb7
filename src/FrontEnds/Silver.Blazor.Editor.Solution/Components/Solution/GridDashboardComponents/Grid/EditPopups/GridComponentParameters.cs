/*
 * Renders a table with one row per entry of PropertyList. Each row is a ComponentPropertyItems
 * editor whose value is read from, and written back to, the cascaded tile's ComponentParameters
 * under the property's name.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.Dashboard.Grid;


namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups
{
    public class GridComponentParameters : SilverSolutionComponentBase
    {
        [CascadingParameter(Name = "GridComponentItem")]
        public GridComponentItem GridComponentItem { get; set; }

        [Parameter] public List<CustomComponentPropertyInfo> PropertyList { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "table");
            builder.AddAttribute(1, "class", "table mt-3");
            builder.AddAttribute(2, "style", "width:90%;");
            builder.AddMarkupContent(3, "<thead><tr><th width=\"23%\">Parameters</th>\n            <th>Available Parameters</th></tr></thead>\n    ");
            builder.OpenElement(4, "tbody");

            foreach (var property in PropertyList)
            {
                builder.OpenElement(5, "tr");
                builder.OpenComponent<ComponentPropertyItems>(6);
                builder.AddAttribute(7, "Property", property);
                // The dictionary indexer throws KeyNotFoundException for a missing key.
                // ComponentParameters must therefore already hold a key for every property in
                // PropertyList before this renders.
                builder.AddAttribute(8, "Value", GridComponentItem.ComponentParameters[property.Name]);
                // The foreach variable is a fresh variable on each iteration, so each row's
                // callback writes to its own property's key.
                builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => GridComponentItem.ComponentParameters[property.Name] = value));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
