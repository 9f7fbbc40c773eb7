/*
 * Edits the embedded HTML source of a grid tile in a SilverDynamicVariableTextbox, wrapped in two
 * cascading values: a suggestion list and the Embedded variable type. The suggestion list is the
 * outer cascaded SuggestionVariables plus one entry per embeddable component from the component
 * loader service, and GetSuggestionVariables rebuilds it on every render. Text edits go straight
 * into GridEmbeddedItem.Source.
 */
using System.Collections.Generic;
using System.Linq;
using Silver.Models.Actions;
using Silver.Models.Dashboard.Grid;
using Silver.Blazor.ExtendedServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.Enums;
using Silver.Blazor.Editor.Components.General.SilverVariable;
using System.Text;


namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups
{
    public class GridEmbeddedEditPopup : SilverSolutionComponentBase
    {
        [Parameter]
        public GridEmbeddedItem GridEmbeddedItem { get; set; }

        [CascadingParameter(Name = "SuggestionVariables")]
        public List<MonacoSuggestionModel> SuggestionVariables { get; set; } = new();

        [Inject] private IComponentLoaderService componentLoaderService { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(2, "style", "width:90%");
            builder.AddMarkupContent(3, "<label class=\"d-flex align-items-center\">Enter embedded html :</label>\n    ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex align-items-center");

            // Re-cascading under the same name "SuggestionVariables" means descendants get the
            // nearest value, the extended list, instead of the outer one.
            builder.OpenComponent<CascadingValue<List<MonacoSuggestionModel>>>(6);
            builder.AddAttribute(7, "Value", GetSuggestionVariables());
            builder.AddAttribute(8, "Name", "SuggestionVariables");
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(suggestionBuilder =>
            {
                // Tells the textbox below that its variables are of the Embedded kind.
                suggestionBuilder.OpenComponent<CascadingValue<DynamicVariableTypes>>(10);
                suggestionBuilder.AddAttribute(11, "Value", DynamicVariableTypes.Embedded);
                suggestionBuilder.AddAttribute(12, "Name", "DynamicVariableType");
                suggestionBuilder.AddAttribute(13, "ChildContent", (RenderFragment)(variableBuilder =>
                {
                    variableBuilder.OpenComponent<SilverDynamicVariableTextbox>(14);
                    variableBuilder.AddAttribute(15, "Width", "100%");
                    variableBuilder.AddAttribute(16, "Text", GridEmbeddedItem.Source);
                    variableBuilder.AddAttribute(17, "TextChanged", EventCallback.Factory.Create<string>(this, value => GridEmbeddedItem.Source = value));
                    variableBuilder.CloseComponent();
                }));
                suggestionBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Copies the cascaded suggestions into a new list before adding component entries, so the
        /// list received from the ancestor is not modified.
        /// </summary>
        private List<MonacoSuggestionModel> GetSuggestionVariables()
        {
            List<MonacoSuggestionModel> suggestionVariables = new();
            suggestionVariables.AddRange(SuggestionVariables);


            var customComponents = componentLoaderService.GetBusinessEntityEmbeddableComponents();
            foreach (var customComponent in customComponents)
            {
                var suggestionModel = new MonacoSuggestionModel();
                // The suggestion's display name is the bare tag form, without attributes.
                suggestionModel.Name = $"<Component-{customComponent.Name}>";

                if (customComponent.Properties.Any(x => x.Required))
                {
                    var requiredProperties = customComponent.Properties.Where(x => x.Required).ToList();

                    var codeComponentPartialBuilder = new StringBuilder();

                    foreach (var requiredProperty in requiredProperties)
                    {
                        // Each required property adds name="value" plus a trailing space. For a
                        // component Chart with required Title and Id, the insert text is
                        // <Component-Chart Title="value" Id="value"  /> (two spaces before />).
                        codeComponentPartialBuilder.Append($"{requiredProperty.Name}=\"value\" ");
                    }

                    suggestionModel.InsertText = $"<Component-{customComponent.Name} {codeComponentPartialBuilder.ToString()} />";
                }
                else
                {
                    // With no required properties the tag is self-closed with no space, e.g.
                    // <Component-Chart/>.
                    suggestionModel.InsertText = "<Component-"+ customComponent.Name +"/>";
                }

                suggestionVariables.Add(suggestionModel);
            }

            return suggestionVariables;
        }
    }
}
