/*
 * Edits which linked list a linked-list card shows, offering the lists that belong to the
 * controller named by the cascaded root container. OnParametersSet finds that controller by exact
 * name match, and the render either shows a filterable dropdown of its business entity's linked
 * lists or, when no controller was found, an error note. The chosen list name is written straight
 * back onto the card.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.EditModel.Controller;
using Silver.Models.EditModel.SilverBusinessEntity;
using Silver.Services.EditorServices;
using System.Linq.Expressions;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Linq;
using Silver.Models.Template;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Controls
{
    public class CardLinkedListEditColumn : SilverSolutionComponentBase
    {
        [Inject]
        private ISilverControllerEditService scES { get; set; }
        [Inject]
        private ISilverBusinessEntityEditService sbeES { get; set; }

        [CascadingParameter(Name = "BusinessEntity")]
        public BusinessEntityEditModel? BusinessEntity { get; set; }

        [CascadingParameter(Name = "RootContainer")]
        public BeCard? RootContainer { get; set; }

        [Parameter]
        public LinkedListCard LinkListCard { get; set; }
        public SilverBusinessEntityEditModel SBE { get; set; }

        private BusinessControllerEditModel controller;

        /// <summary>
        /// The outer two divs are always emitted, so only the inner content differs between the
        /// dropdown and the error message.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.OpenElement(1, "div");
            if (controller != null)
            {
                builder.AddMarkupContent(2, "<label>List Name</label>\n            ");
                builder.OpenComponent(3, typeof(SfDropDownList<string, BusinessEntityList>));
                // Both the displayed text and the stored value come from each list's Name field
                // (set in the field settings below), so the card stores the list name rather than
                // an object reference.
                builder.AddComponentParameter(4, "DataSource", (IEnumerable<BusinessEntityList>)controller.SilverBusinessEntity.LinkedLists.BusinessEntityList);
                builder.AddComponentParameter(5, "FilterType", FilterType.Contains);
                builder.AddComponentParameter(6, "Value", LinkListCard.LinkedListName);
                // Writing the new value onto LinkListCard directly changes the template model in
                // place; the EventCallback also makes this component re-render afterward.
                builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => LinkListCard.LinkedListName = value)));
                builder.AddComponentParameter(8, "ValueExpression", (Expression<Func<string>>)(() => LinkListCard.LinkedListName));
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(childBuilder =>
                {
                    childBuilder.OpenComponent(10, typeof(DropDownListFieldSettings));
                    childBuilder.AddComponentParameter(11, "Text", "Name");
                    childBuilder.AddComponentParameter(12, "Value", "Name");
                    childBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.AddMarkupContent(13, "<small class=\"text-danger\">\n                Controller is not found!\n            </small>");
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The controller is looked up again on every parameter update, so a change of the root
        /// container's ControllerName is reflected in the next render.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (!string.IsNullOrEmpty(RootContainer.ControllerName))
            {
                var controllers = scES.GetControllersList(Solution);
                // FirstOrDefault yields null when no controller has that exact name, which causes
                // the "Controller is not found!" message to render instead of the dropdown.
                controller = controllers.FirstOrDefault(x => x.Name == RootContainer.ControllerName);
            }
            else
            {
                controller = null;
            }
        }
    }
}
