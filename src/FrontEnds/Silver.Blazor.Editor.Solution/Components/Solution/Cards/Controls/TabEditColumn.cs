/*
 * Renders the editor panel for one tab in a tab set. It shows buttons that shift the tab one slot
 * left or right among its parent's controls, icon editors before and after the header, a header
 * text box and a reduced styling panel. OnParametersSet finds the parent container through the
 * card editor service, and BuildRenderTree and Move both depend on that result. Every input writes
 * straight into the bound TabContainer through setter lambdas, so edits change the model in place.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Components.General.IconPicker;
using Silver.Blazor.Editor.Components.Solution.Cards.Utils;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.Template;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Controls
{
    public class TabEditColumn : SilverSolutionComponentBase
    {
        [CascadingParameter(Name = "BusinessEntity")]
        public BusinessEntityEditModel BusinessEntity { get; set; }

        [Parameter]
        public TabContainer TabContainer { get; set; }
        /// <summary>
        /// Holds the container that owns this tab in the card tree. It is not a parameter: it is
        /// recomputed from RootContainer and TabContainer each time parameters are set.
        /// </summary>
        public ICardContainer ParentContainer { get; set; }
        [Inject] ICardEditorService cardES { get; set; }
        [CascadingParameter(Name = "RootContainer")]
        public BeCard RootContainer { get; set; }

        /// <summary>
        /// Runs before the render that follows a parameter change, so ParentContainer matches the
        /// current TabContainer by the time BuildRenderTree and Move read it.
        /// </summary>
        protected override void OnParametersSet()
        {
            ParentContainer = cardES.FindCardsParent(RootContainer, TabContainer);
        }
        public void DisableSwiping(SelectingEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true; // Disables swiping
            }
        }

        /// <summary>
        /// Shifts the tab by i positions in its parent's control list; the buttons pass -1 or 1.
        /// Example: with three tabs and this one at index 1, Move(1) calls Controls.Move(1, 2), and
        /// the tab becomes the last one.
        /// </summary>
        public void Move(int i)
        {
            var index = ParentContainer.Controls.IndexOf(TabContainer);
            ParentContainer.Controls.Move(index, index + i);
        }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            if (TabContainer != null)
            {
                builder.OpenElement(0, "div");

                builder.OpenElement(1, "div");
                builder.AddMarkupContent(2, "<label>Position</label>");
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "d-flex");
                // A button is disabled when the tab already sits at that end of the list, so these
                // buttons never ask Move for index -1 or for one past the last index.
                AddMoveButton(builder, 5, "Move Left", -1, ParentContainer.Controls.First() == TabContainer);
                AddMoveButton(builder, 6, "Move right", 1, ParentContainer.Controls.Last() == TabContainer);
                builder.CloseElement();
                builder.CloseElement();

                // The same helper renders both icon editors. Its region keeps the inner sequence
                // numbers apart, so the calls at 7 and 12 don't collide.
                AddIconEditor(builder, 7, TabContainer.BeforeIcon,
                    icon => TabContainer.BeforeIcon = icon,
                    () => TabContainer.BeforeIcon);

                builder.OpenElement(8, "div");
                builder.AddMarkupContent(9, "<label>Header Text</label>");
                builder.OpenElement(10, "div");
                AddTextBox(builder, 11, TabContainer.HeaderText,
                    text => TabContainer.HeaderText = text,
                    () => TabContainer.HeaderText);
                builder.CloseElement();
                builder.CloseElement();

                AddIconEditor(builder, 12, TabContainer.AfterIcon,
                    icon => TabContainer.AfterIcon = icon,
                    () => TabContainer.AfterIcon);

                // Tabs show only part of the styling options: margin, borders, height and width
                // are hidden.
                builder.OpenComponent<StylingComponent>(13);
                builder.AddAttribute(14, "UiStyle", TabContainer.Style);
                builder.AddAttribute(15, "ShowMargin", false);
                builder.AddAttribute(16, "ShowBorders", false);
                builder.AddAttribute(17, "ShowHeight", false);
                builder.AddAttribute(18, "ShowWidth", false);
                builder.CloseComponent();

                builder.CloseElement();
            }
        }

        /// <summary>
        /// Renders one move button inside its own region, so its child sequence numbers start at
        /// zero wherever it is called. The click callback captures offset and uses this as its
        /// receiver, so the component re-renders after Move changes the order.
        /// </summary>
        private void AddMoveButton(RenderTreeBuilder builder, int sequence, string text, int offset, bool disabled)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "btn btn-outline-secondary");
            builder.AddAttribute(2, "disabled", disabled);
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Move(offset)));
            builder.AddContent(4, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders an icon field as a text box next to an IconPicker. Both feed the same setValue,
        /// so typing an icon and picking one update the same property.
        /// </summary>
        private void AddIconEditor(RenderTreeBuilder builder, int sequence, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddMarkupContent(1, "<label>Icon</label>");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex");
            AddTextBox(builder, 4, value, setValue, valueExpression);
            builder.OpenComponent<IconPicker>(5);
            builder.AddAttribute(6, "IconPicked", EventCallback.Factory.Create<string>(this, setValue));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void AddTextBox(RenderTreeBuilder builder, int sequence, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfTextBox>(0);
            builder.AddAttribute(1, "Value", value);
            builder.AddAttribute(2, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(3, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
