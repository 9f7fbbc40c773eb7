/*
 * Renders the settings panel for a whole tab set. It holds an Add Tab button, animation effect and
 * duration fields for each direction, responsiveness toggles, header placement and read-more style
 * choices, and a styling panel without padding. Each control reads its value from the bound
 * TabsContainer and writes back through a lambda passed to a small builder helper. Edits therefore
 * change the model in place, and the component re-renders after each callback. The helpers wrap
 * their output in render-tree regions, which lets them restart sequence numbers at zero and be
 * called more than once.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Components.Solution.Cards.Utils;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.Template;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using static Silver.Models.Template.TabsContainer;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Controls
{
    public class TabsEditColumn : SilverSolutionComponentBase
    {
        [CascadingParameter(Name = "BusinessEntity")]
        public BusinessEntityEditModel BusinessEntity { get; set; }

        [Parameter]
        public TabsContainer TabsContainer { get; set; }
        [Inject] ICardEditorService cardES { get; set; }
        /// <summary>
        /// These are the choices offered by both animation drop-downs. The selected string is
        /// stored unchanged in AnimationPreviousEffect or AnimationNextEffect.
        /// </summary>
        List<string> AnimationData = new List<string>()
        {
            "SlideLeftIn",
            "SlideRightIn",
            "FadeIn",
            "FadeOut",
            "FadeZoomIn",
            "FadeZoomOut",
            "ZoomIn",
            "ZoomOut",
            "None"
        };

        public void DisableSwiping(SelectingEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true; // Disables swiping
            }
        }
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            if (TabsContainer != null)
            {
                builder.OpenElement(0, "div");

                builder.OpenElement(1, "button");
                builder.AddAttribute(2, "class", "btn btn-primary");
                // Appends a new default TabContainer to the set's controls; no property of the new
                // tab is set here.
                builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => TabsContainer.Controls.Add(new TabContainer())));
                builder.AddContent(4, "Add Tab");
                builder.CloseElement();

                // The previous and next settings use the same two helpers. Each direction gets its
                // own sequence numbers and its own setter lambdas.
                AddAnimationDropDown(builder, 5, "Previous Animation", TabsContainer.AnimationPreviousEffect,
                    value => TabsContainer.AnimationPreviousEffect = value,
                    () => TabsContainer.AnimationPreviousEffect);
                AddDurationBox(builder, 6, "Previous Animation Duration", TabsContainer.AnimationPreviousDuration,
                    value => TabsContainer.AnimationPreviousDuration = value,
                    () => TabsContainer.AnimationPreviousDuration);
                AddAnimationDropDown(builder, 7, "Next Animation", TabsContainer.AnimationNextEffect,
                    value => TabsContainer.AnimationNextEffect = value,
                    () => TabsContainer.AnimationNextEffect);
                AddDurationBox(builder, 8, "Next Animation Duration", TabsContainer.AnimationNextDuration,
                    value => TabsContainer.AnimationNextDuration = value,
                    () => TabsContainer.AnimationNextDuration);

                builder.OpenElement(9, "div");
                builder.AddMarkupContent(10, "<label>Responsive Header</label>");
                // Both this check box and the Responsiveness buttons below edit HeadersResponsive,
                // so a change in either shows up in the other on the next render.
                builder.OpenComponent<SfCheckBox<bool>>(11);
                builder.AddAttribute(12, "Checked", TabsContainer.HeadersResponsive);
                builder.AddAttribute(13, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => TabsContainer.HeadersResponsive = value));
                builder.AddAttribute(14, "CheckedExpression", (Expression<Func<bool>>)(() => TabsContainer.HeadersResponsive));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(15, "div");
                builder.AddMarkupContent(16, "<label>Header Placement</label>");
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "d-flex");
                builder.AddAttribute(19, "style", "gap:10px;");
                // Renders one button per placement, and the button matching the current
                // HeaderPlacement is marked active. The foreach variable is fresh on each pass, so
                // each lambda sets its own hp. Reusing sequence 20 for every item is the usual
                // Blazor pattern for loop output.
                foreach (var hp in HeaderPlacements)
                {
                    AddOptionButton(builder, 20, hp, TabsContainer.HeaderPlacement == hp, () => TabsContainer.HeaderPlacement = hp);
                }
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(21, "div");
                builder.AddMarkupContent(22, "<label>Read more style</label>");
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "d-flex");
                builder.AddAttribute(25, "style", "gap:10px;");
                // Uses the same pattern as the placements: one button per style, active when it
                // equals ShowMoreStyle, with each lambda capturing its own showMoreStyle.
                foreach (var showMoreStyle in ShowMoreStyles)
                {
                    AddOptionButton(builder, 26, showMoreStyle, TabsContainer.ShowMoreStyle == showMoreStyle, () => TabsContainer.ShowMoreStyle = showMoreStyle);
                }
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(27, "div");
                builder.AddMarkupContent(28, "<label>Responsiveness</label>");
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "d-flex");
                // The two buttons test HeadersResponsive and its negation, so exactly one of them
                // is active at any time.
                AddOptionButton(builder, 31, "Responsive", TabsContainer.HeadersResponsive, () => TabsContainer.HeadersResponsive = true);
                AddOptionButton(builder, 32, "None", !TabsContainer.HeadersResponsive, () => TabsContainer.HeadersResponsive = false);
                builder.CloseElement();
                builder.CloseElement();

                // Tab sets hide only the padding controls of the styling panel.
                builder.OpenComponent<StylingComponent>(33);
                builder.AddAttribute(34, "UiStyle", TabsContainer.Style);
                builder.AddAttribute(35, "ShowPadding", false);
                builder.CloseComponent();

                builder.CloseElement();
            }
        }

        private void AddAnimationDropDown(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddMarkupContent(1, "<label>" + label + "</label>");
            builder.OpenComponent<SfDropDownList<string, string>>(2);
            builder.AddAttribute(3, "DataSource", (IEnumerable<string>)AnimationData);
            builder.AddAttribute(4, "Value", value);
            builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(6, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The numeric counterpart for durations. SfNumericTextBox&lt;int&gt; holds whole numbers,
        /// and changes are written back through setValue.
        /// </summary>
        private void AddDurationBox(RenderTreeBuilder builder, int sequence, string label, int value, Action<int> setValue, Expression<Func<int>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddMarkupContent(1, "<label>" + label + "</label>");
            builder.OpenComponent<SfNumericTextBox<int>>(2);
            builder.AddAttribute(3, "Value", value);
            builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
            builder.AddAttribute(5, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a toggle-style button. When active is true the class becomes "btn
        /// btn-outline-secondary active"; otherwise it ends with a trailing space. The select
        /// action runs on click with this as the receiver, so the panel re-renders with the new
        /// selection highlighted.
        /// </summary>
        private void AddOptionButton(RenderTreeBuilder builder, int sequence, string text, bool active, Action select)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "btn btn-outline-secondary " + (active ? "active" : ""));
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, select));
            builder.AddContent(3, text);
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
