/*
 * Renders a palette of buttons, one per kind of card control, for picking a new control to add. A
 * click creates a fresh instance of that control type and hands it to the OnControlSelect
 * callback; this component neither stores nor inserts it. Two entries are conditional. The link
 * container appears only while the cascaded AllowLink is true, which is also its value when
 * nothing is cascaded. The sub-controller card appears only when the cascaded SilverBc's
 * configuration lists at least one sub-controller.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.BusinessControllers;
using Silver.Models.Template;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Controls
{
    public class CardSelectorComponent : SilverSolutionComponentBase
    {
        [Parameter]
        public EventCallback<ICardControl> OnControlSelect { get; set; }

        [CascadingParameter(Name = "SilverBc")]
        public SilverBusinessController SilverBc { get; set; }

        /// <summary>
        /// Set once per component instance, so each selector has a distinct element id that stays
        /// the same across re-renders.
        /// </summary>
        private Guid id = Guid.NewGuid();

        [CascadingParameter(Name = "AllowLink")]
        public bool AllowLink { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "type-selector d-flex align-items-center justify-content-center border");
            builder.AddAttribute(2, "id", id);
            builder.AddEventStopPropagationAttribute(3, "onmouseover", true);
            // Stopping hover events here keeps them from reaching elements behind the palette.
            builder.AddEventStopPropagationAttribute(4, "onmouseout", true);

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "inner-selector d-flex justify-content-center flex-wrap");

            // Outer sequence numbers are even for buttons and odd for the whitespace between them,
            // and each button sits in its own region.
            AddSelectButton(builder, 10, "Add Silver Property", "fab fa-connectdevelop", "#6966ff", () => new BepCard());
            builder.AddMarkupContent(11, "\n        ");

            AddSelectButton(builder, 12, "Add Action button", "far fa-dot-circle", "#6bff9c", () => new CardButton());
            builder.AddMarkupContent(13, "\n\n        ");

            AddSelectButton(builder, 14, "Add Action buttons", "far fa-dot-circle", "#1a6eff", () => new CardEditButtons());

            if (AllowLink)
            {
                AddSelectButton(builder, 15, "Add Link container", "fas fa-link", "#2990ff", () => new LinkContainer());
            }

            AddSelectButton(builder, 16, "Add Text", "fas fa-heading", "#212121", () => new TextCard());
            builder.AddMarkupContent(17, "\n        ");

            AddSelectButton(builder, 18, "Add LinkedList", "fas fa-list", "#037219", () => new LinkedListCard());

            // SilverBc is dereferenced directly, so a cascaded controller with a configuration is
            // required for rendering.
            if (SilverBc.Configuration.SubControllers.Count > 0)
            {
                AddSelectButton(builder, 19, "Add Sub Controller", "fas fa-list", "#037219", () => new SubControllerCard());
            }

            AddSelectButton(builder, 20, "Add Icon", "fas fa-icons", "#db8b00", () => new IconCard());
            builder.AddMarkupContent(21, "\n        ");

            AddSelectButton(builder, 22, "Add Video", "fab fa-youtube", "#d33131", () => new VideoCard());
            builder.AddMarkupContent(23, "\n        ");

            AddSelectButton(builder, 24, "Add Audio", "far fa-file-audio", "#5487de", () => new AudioCard());
            builder.AddMarkupContent(25, "\n        ");

            AddSelectButton(builder, 26, "Add Rating", "fas fa-star", "#f7d426", () => new RatingCard());

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The region lets every button reuse inner sequences 0–4. createControl runs at click
        /// time, so two clicks on "Add Text" yield two separate TextCard objects.
        /// </summary>
        private void AddSelectButton(RenderTreeBuilder builder, int sequence, string title, string iconClass, string iconColor, Func<ICardControl> createControl)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "btn btn-sm btn-outline-secondary");
            builder.AddAttribute(2, "title", title);
            // The lambda returns the callback's Task, so Blazor awaits the parent's handler before
            // treating the event as handled.
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnControlSelect.InvokeAsync(createControl())));
            // The icon class and color are interpolated straight into raw markup; every caller
            // here passes a fixed literal.
            builder.AddMarkupContent(4, $"<i class=\"{iconClass}\" style=\"color: {iconColor};\"></i>");
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
