/*
 * Renders an action-button card on the editor's design surface as a flex container, built directly
 * with RenderTreeBuilder. Clicking the container makes it the card editor service's selected card,
 * and dragging it records it as the service's dragged item. These events, along with mouseover and
 * mouseout, stop propagating so parent elements don't also receive them. Three flags decide the
 * contents: a placeholder when all are off, four BeViewButton previews for edit buttons, and three
 * numbered sample buttons each for methods and copy actions. GetContainerClass builds the
 * container's CSS classes from the card's style and the current selection.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Components.BusinessEntity.BeViewComponents.ActionButtons;
using Silver.Models.Template;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Containers
{
    public class CardActionButtonsComponent : SilverSolutionComponentBase
    {
        /// <summary>
        /// The card being rendered; its ControlId, flags and Style are read without null checks, so
        /// it must be set before rendering.
        /// </summary>
        [Parameter]
        public CardEditButtons CardEditButtons { get; set; }

        /// <summary>
        /// Shared editor state: this component reads the selected EditCard and writes both the
        /// selection and DraggedItem.
        /// </summary>
        [Inject]
        private ICardEditorService cardES { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", GetContainerClass());
            builder.AddAttribute(2, "style", CardEditButtons?.Style.GetStyleString(true));
            // The id is the card's ControlId, the same value GetContainerClass compares against
            // the selected card.
            builder.AddAttribute(3, "id", CardEditButtons.ControlId);
            builder.AddEventStopPropagationAttribute(4, "onclick", true);
            // Because propagation is stopped on this div, a click inside a nested card selects
            // only the innermost card, not every enclosing one.
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => cardES.SelectEditCard(CardEditButtons)));
            builder.AddEventStopPropagationAttribute(6, "onmouseover", true);
            builder.AddEventStopPropagationAttribute(7, "onmouseout", true);
            builder.AddAttribute(8, "draggable", "true");
            builder.AddAttribute(9, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, () => cardES.DraggedItem = CardEditButtons));
            builder.AddEventStopPropagationAttribute(10, "ondragstart", true);
            // Keys the element by the card object, so Blazor matches it to the same card after a
            // reorder instead of by position.
            builder.SetKey(CardEditButtons);

            // Without this placeholder, a card with all three flags off would render as an empty,
            // hard-to-click box.
            if (!CardEditButtons.ShowEditButtons && !CardEditButtons.ShowMethods && !CardEditButtons.ShowCopyActions)
            {
                builder.AddMarkupContent(11, "<div>\n            action buttons\n        </div>");
            }

            if (CardEditButtons.ShowEditButtons)
            {
                // Each call gets its own outer sequence number, and the region inside
                // AddViewButton keeps the four buttons' inner numbers from colliding.
                AddViewButton(builder, 12, CardButton.BeViewButtonMode.Create);
                builder.AddMarkupContent(13, "\n        ");
                AddViewButton(builder, 14, CardButton.BeViewButtonMode.Assign);
                builder.AddMarkupContent(15, "\n        ");
                AddViewButton(builder, 16, CardButton.BeViewButtonMode.Search);
                builder.AddMarkupContent(17, "\n        ");
                AddViewButton(builder, 18, CardButton.BeViewButtonMode.Form);
            }

            if (CardEditButtons.ShowMethods)
            {
                // Produces "Method 0" to "Method 2"; these buttons have no handler, so a click
                // bubbles to the container and selects the card.
                for (int index = 0; index < 3; index++)
                {
                    builder.OpenElement(20, "button");
                    builder.AddAttribute(21, "type", "button");
                    builder.AddAttribute(22, "class", "btn btn-secondary btn-sm my-1");
                    builder.AddContent(23, "Method ");
                    builder.AddContent(24, index);
                    builder.CloseElement();
                }
            }

            if (CardEditButtons.ShowCopyActions)
            {
                // Same pattern as the method buttons with its own sequence range 30–34, giving
                // "Action 0" to "Action 2".
                for (int index = 0; index < 3; index++)
                {
                    builder.OpenElement(30, "button");
                    builder.AddAttribute(31, "type", "button");
                    builder.AddAttribute(32, "class", "btn btn-secondary btn-sm my-1");
                    builder.AddContent(33, "Action ");
                    builder.AddContent(34, index);
                    builder.CloseElement();
                }
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Joins every part with a space; empty or null parts leave extra spaces but no stray
        /// words, e.g. a selected card with Wrap false and Direction "v" gets d-flex, puls-border,
        /// flex-nowrap and flex-column.
        /// </summary>
        private string GetContainerClass()
        {
            var style = CardEditButtons.Style;
            // Compares ControlIds rather than object references; when no card is selected, the
            // left side is null.
            var selected = cardES.EditCard?.ControlId == CardEditButtons.ControlId ? "puls-border" : "";
            return string.Join(" ",
                "d-flex",
                selected,
                style.Alignment,
                style.Justify,
                !style.Wrap ? "flex-nowrap" : "flex-wrap",
                style.Direction == "v" ? "flex-column" : "",
                CardEditButtons?.Style.Class);
        }

        /// <summary>
        /// The region gives the component its own sequence space, so the fixed numbers 0 and 1 can
        /// be reused for every mode.
        /// </summary>
        private static void AddViewButton(RenderTreeBuilder builder, int sequence, CardButton.BeViewButtonMode mode)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<BeViewButton>(0);
            builder.AddComponentParameter(1, "Mode", mode);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
