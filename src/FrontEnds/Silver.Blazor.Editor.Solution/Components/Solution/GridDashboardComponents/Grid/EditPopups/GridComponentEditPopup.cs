using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.ExtendedServices;
using Silver.Models.Dashboard.Grid;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups
{
    /// <summary>
    /// Picks the embeddable component a component tile shows and edits its parameters, one
    /// ComponentParameters entry per property of the chosen component.
    /// </summary>
    public class GridComponentEditPopup : SilverSolutionComponentBase
    {
        [Parameter]
        public GridComponentItem ComponentItem { get; set; }

        [Inject] private IComponentLoaderService componentLoaderService { get; set; }

        protected override void OnParametersSet() => KeepParameters();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var components = componentLoaderService.GetBusinessEntityEmbeddableComponents().ToList();
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(2, "style", "width:90%");
            builder.AddMarkupContent(3, "<label class=\"d-flex align-items-center\">Select Component :</label>");
            builder.OpenElement(4, "select");
            builder.AddAttribute(5, "class", "form-select form-select-sm");
            builder.AddAttribute(6, "value", ComponentItem.ComponentName ?? "");
            builder.AddAttribute(7, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, args => { ComponentItem.ComponentName = args.Value?.ToString(); KeepParameters(); }));
            builder.AddMarkupContent(8, "<option value=\"\" disabled>Select Component</option>");
            foreach (var component in components)
            {
                builder.OpenElement(9, "option");
                builder.AddAttribute(10, "value", component.Name);
                builder.AddContent(11, component.Name);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            var chosen = components.FirstOrDefault(c => c.Name == ComponentItem.ComponentName);
            if (chosen != null)
            {
                // GridComponentParameters and ComponentPropertyItems read the tile from this cascade.
                // Keyed by component, so another component's rows are new rows, not reused ones that
                // would write their old value under the old property name.
                builder.OpenComponent<CascadingValue<GridComponentItem>>(12);
                builder.SetKey(chosen.Name);
                builder.AddAttribute(13, "Name", "GridComponentItem");
                builder.AddAttribute(14, "Value", ComponentItem);
                builder.AddAttribute(15, "ChildContent", (RenderFragment)(parametersBuilder =>
                {
                    parametersBuilder.OpenComponent<GridComponentParameters>(16);
                    parametersBuilder.AddAttribute(17, "PropertyList", chosen.Properties);
                    parametersBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Keeps exactly one entry per property of the chosen component: values of properties it
        /// still has stay, other entries go, and new properties start empty.
        /// </summary>
        private void KeepParameters()
        {
            var chosen = componentLoaderService.GetBusinessEntityEmbeddableComponents().FirstOrDefault(c => c.Name == ComponentItem.ComponentName);
            var old = ComponentItem.ComponentParameters ?? new Dictionary<string, string>();
            var names = chosen?.Properties.Select(p => p.Name).ToList() ?? new List<string>();
            if (ComponentItem.ComponentParameters != null && names.Count == old.Count && names.All(old.ContainsKey))
            {
                return;
            }
            ComponentItem.ComponentParameters = names.ToDictionary(name => name, name => old.TryGetValue(name, out var value) ? value : null);
        }
    }
}
