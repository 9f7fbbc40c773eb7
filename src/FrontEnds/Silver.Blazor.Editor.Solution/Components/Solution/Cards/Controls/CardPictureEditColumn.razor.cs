/*
 * Edits a picture card, whose image comes either from a property of the cascaded business entity
 * or from a source string typed or pasted into a text box, and also edits the card's styling.
 * OnParametersSet builds the list of property names passed to the property dropdown as exclusions,
 * and the render writes both choices directly onto the PictureCard.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Components.Solution.Cards.Utils;
using Silver.Models.EditModel.BusinessEntity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Silver.Blazor.Editor.Components.Solution.BusinessEntityComp;
using Blazored.Toast;
using Silver.Models.ViewModels;
using Syncfusion.Blazor.Inputs;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Controls
{
    public class CardPictureEditColumn : SilverSolutionComponentBase
    {
        /// <summary>
        /// Holds base-entity property names handed to the dropdown as ExcludedProperties; it stays
        /// null until a BusinessEntity has been cascaded.
        /// </summary>
        private List<string> ExcludedProperties;

        [CascadingParameter(Name = "BusinessEntity")]
        public BusinessEntityEditModel? BusinessEntity { get; set; }

        [Parameter]
        public Silver.Models.Template.PictureCard PictureCard { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.OpenElement(1, "div");
            builder.OpenComponent(2, typeof(BusinessEntityPropertyDropDown));
            builder.AddComponentParameter(3, "ExcludedProperties", ExcludedProperties);
            // Re-rendering after the dropdown reports a change keeps the column in step with the
            // PictureCard.PropertyName just written through ValueChanged.
            builder.AddComponentParameter(4, "ValueHasChanged", EventCallback.Factory.Create<SilverComboBoxModel>(this, StateHasChanged));
            builder.AddComponentParameter(5, "BusinessEntity", BusinessEntity);
            builder.AddComponentParameter(6, "Value", PictureCard.PropertyName);
            builder.AddComponentParameter(7, "ValueChanged", new Action<string>(value => PictureCard.PropertyName = value));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(8, "\n    ");
            builder.AddMarkupContent(9, "<div>\n        Or\n    </div>\n    ");
            builder.OpenElement(10, "div");
            builder.OpenComponent(11, typeof(SfTextBox));
            // A paste triggers StateHasChanged, so the column re-renders at that moment rather
            // than only when the text box commits its value.
            builder.AddComponentParameter(12, "onpaste", EventCallback.Factory.Create<ClipboardEventArgs>(this, StateHasChanged));
            builder.AddComponentParameter(13, "Value", PictureCard.Source);
            builder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => PictureCard.Source = value)));
            builder.AddComponentParameter(15, "ValueExpression", (Expression<Func<string>>)(() => PictureCard.Source));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(16, "\n    ");
            builder.OpenElement(17, "div");
            builder.OpenComponent(18, typeof(StylingComponent));
            builder.AddComponentParameter(19, "UiStyle", PictureCard.Style);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The list is rebuilt on each parameter update from every base entity's properties.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (BusinessEntity != null)
            {
                ExcludedProperties = new List<string>();
                // Only properties whose DataType is not "oledbimage" go into the list. For
                // example, with a Photo property of type oledbimage and a Name property of type
                // string, the list holds just Name's BaseEntityPropertyName, so Photo stays out of
                // the exclusions.
                ExcludedProperties = BusinessEntity.BaseEntities
                    .SelectMany(x => x.Properties.Property
                        .Where(c => c.DataType != "oledbimage")
                        .Select(d => d.BaseEntityPropertyName))
                    .ToList();
            }
        }
    }
}
