/*
 * Renders a single action-button card in the editor, also built with RenderTreeBuilder. Nothing is
 * rendered unless both the CardButton parameter and the cascaded MainSbe are present. As in
 * CardActionButtonsComponent, the outer div handles selection highlight, click selection and
 * dragging through the shared card editor service. A card with DefaultStyle shows a BeViewButton
 * preview for its mode. Otherwise it shows a div styled as a button from the card's own style,
 * with optional icons before and after its text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Components.BusinessEntity.BeViewComponents.ActionButtons;
using Silver.BusinessControllers;
using Silver.BusinessEntities;
using Silver.Models.Template;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Containers
{
    public class CardButtonComponent : SilverSolutionComponentBase
    {
        [CascadingParameter(Name = "MainSbe")]
        public SilverBusinessEntity MainSbe { get; set; }

        [CascadingParameter(Name = "SilverBc")]
        public SilverBusinessController SilverBc { get; set; }

        [Parameter]
        public CardButton CardButton { get; set; }

        [Inject]
        private ICardEditorService cardES { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Renders no markup at all when either value is missing, so the card can't be selected
            // or dragged until both arrive.
            if (CardButton != null && MainSbe != null)
            {
                builder.OpenElement(0, "div");
                // Adds "puls-border" when this card's ControlId matches the editor's selected
                // card.
                builder.AddAttribute(1, "class", $" {(cardES.EditCard?.ControlId == CardButton.ControlId ? "puls-border" : "")} ");
                builder.AddAttribute(2, "id", CardButton.ControlId);
                builder.AddEventStopPropagationAttribute(3, "onclick", true);
                builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => cardES.SelectEditCard(CardButton)));
                builder.AddEventStopPropagationAttribute(5, "onmouseover", true);
                builder.AddEventStopPropagationAttribute(6, "onmouseout", true);
                builder.AddAttribute(7, "draggable", "true");
                builder.AddAttribute(8, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, () => cardES.DraggedItem = CardButton));
                builder.AddEventStopPropagationAttribute(9, "ondragstart", true);
                // Keys by the card object so Blazor keeps each element paired with its card across
                // re-renders.
                builder.SetKey(CardButton);

                // A default-style card delegates its look to BeViewButton, using the mode the card
                // reports; its own Style is ignored.
                if (CardButton.DefaultStyle)
                {
                    builder.OpenComponent<BeViewButton>(10);
                    builder.AddComponentParameter(11, "Mode", CardButton.GetButtonMode());
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenElement(12, "div");
                    // "position-relative" is always present; the card's own classes are appended
                    // after it.
                    builder.AddAttribute(13, "class", "btn position-relative " + GetButtonClass());
                    builder.AddAttribute(14, "style", GetButtonStyle());
                    // Only a null icon or text is skipped; an empty string still emits an empty
                    // <i> element or no visible text.
                    if (CardButton.BeforeIcon != null)
                    {
                        builder.OpenElement(15, "i");
                        builder.AddAttribute(16, "class", CardButton.BeforeIcon);
                        builder.CloseElement();
                    }
                    if (CardButton.Text != null)
                    {
                        builder.AddContent(17, CardButton.Text);
                    }
                    if (CardButton.AfterIcon != null)
                    {
                        builder.OpenElement(18, "i");
                        builder.AddAttribute(19, "class", CardButton.AfterIcon);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }

                builder.CloseElement();
            }
        }

        /// <summary>
        /// Called only from the non-default branch, where it returns Style.Class; the empty result
        /// applies only to default-style cards.
        /// </summary>
        private string GetButtonClass()
        {
            if (CardButton.DefaultStyle)
            {
                return "";
            }
            return CardButton.Style.Class;
        }

        /// <summary>
        /// Mirrors GetButtonClass: an empty style for default-style cards, otherwise the card's
        /// inline style string.
        /// </summary>
        private string GetButtonStyle()
        {
            if (CardButton.DefaultStyle)
            {
                return "";
            }
            return CardButton.Style.GetStyleString(true);
        }
    }
}
