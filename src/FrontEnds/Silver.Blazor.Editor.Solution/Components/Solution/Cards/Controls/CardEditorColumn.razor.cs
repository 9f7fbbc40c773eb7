/*
 * Picks the editor panel for whichever card is currently being edited in the injected card editor
 * service, and re-renders whenever that service reports a newly selected control. On each render
 * it reads the service's EditCard, finds the first case that matches its runtime type and renders
 * the matching edit column, passing the card as that column's parameter. The component keeps a
 * reference to the service instance it has subscribed to. OnParametersSet attaches the selection
 * handler once and Dispose removes it, so the handler is registered at most once per component.
 */
using Microsoft.AspNetCore.Components;
using Silver.Blazor.Editor.Components.Solution.Cards.Utils;
using Silver.Models.Template;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.DropDowns;
using System;
using System.ComponentModel.DataAnnotations;
using Syncfusion.Blazor.Inputs;
using System.Linq.Expressions;


namespace Silver.Blazor.Editor.Components.Solution.Cards.Controls
{
    public class CardEditorColumn : SilverSolutionComponentBase, IDisposable
    {
        [Inject]
        private ICardEditorService CardEs { get; set; }

        /// <summary>
        /// Renders nothing when no card is selected or its type matches no case, leaving the column
        /// empty.
        /// </summary>
        override protected void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            if (CardEs.EditCard != null)
            {
                // Cases are tried top to bottom and the first match wins, so order matters. A
                // container that is also an ILinkControl gets the link editor even if it is a
                // splitter or tab type, and a container matching none of the four specific types
                // falls through to the plain styling editor. Each branch uses its own pair of
                // sequence numbers so the renderer can tell a switch from one editor type to
                // another apart from a parameter change on the same editor.
                switch (CardEs.EditCard)
                {
                    case ICardContainer Container when Container is ILinkControl link:
                        builder.OpenComponent(0, typeof(CardLinkEditColumn));
                        builder.AddComponentParameter(1, "LinkControl", link);
                        builder.CloseComponent();
                        break;
                    case ICardContainer Container when Container is SplitterContainer splitter:
                        builder.OpenComponent(2, typeof(SplitterEditColumn));
                        builder.AddComponentParameter(3, "Splitter", splitter);
                        builder.CloseComponent();
                        break;
                    case ICardContainer Container when Container is TabsContainer tabsContainer:
                        builder.OpenComponent(4, typeof(TabsEditColumn));
                        builder.AddComponentParameter(5, "TabsContainer", tabsContainer);
                        builder.CloseComponent();
                        break;
                    case ICardContainer Container when Container is TabContainer tabContainer:
                        builder.OpenComponent(6, typeof(TabEditColumn));
                        builder.AddComponentParameter(7, "TabContainer", tabContainer);
                        builder.CloseComponent();
                        break;
                    // Any container not caught above only exposes its Style for editing, for
                    // example a container that is neither a link, splitter, tabs nor tab
                    // container.
                    case ICardContainer Container:
                        builder.OpenComponent(8, typeof(StylingComponent));
                        builder.AddComponentParameter(9, "UiStyle", Container.Style);
                        builder.CloseComponent();
                        break;
                    case CardButton button:
                        builder.OpenComponent(10, typeof(CardButtonEditComponent));
                        builder.AddComponentParameter(11, "CardButton", button);
                        builder.CloseComponent();
                        break;
                    case SubControllerCard subControllerCard:
                        builder.OpenComponent(12, typeof(SubControllerEditColumn));
                        builder.AddComponentParameter(13, "SubControllerCard", subControllerCard);
                        builder.CloseComponent();
                        break;
                    case CardEditButtons cardEditButtons:
                        builder.OpenComponent(14, typeof(CardEditButtonsEditComponent));
                        builder.AddComponentParameter(15, "CardEditButtons", cardEditButtons);
                        builder.CloseComponent();
                        break;
                    case BepCard bepCard:
                        builder.OpenComponent(16, typeof(CardPropertyEditColumn));
                        builder.AddComponentParameter(17, "BepCard", bepCard);
                        builder.CloseComponent();
                        break;
                    case PictureCard pictureCard:
                        builder.OpenComponent(18, typeof(CardPictureEditColumn));
                        builder.AddComponentParameter(19, "PictureCard", pictureCard);
                        builder.CloseComponent();
                        break;
                    case TextCard textCard:
                        builder.OpenComponent(20, typeof(CardTextEditColumn));
                        builder.AddComponentParameter(21, "TextCard", textCard);
                        builder.CloseComponent();
                        break;
                    case IconCard icon:
                        builder.OpenComponent(22, typeof(CardIconEditColumn));
                        builder.AddComponentParameter(23, "Icon", icon);
                        builder.CloseComponent();
                        break;
                    case LinkedListCard linkedListCard:
                        builder.OpenComponent(24, typeof(CardLinkedListEditColumn));
                        builder.AddComponentParameter(25, "LinkListCard", linkedListCard);
                        builder.CloseComponent();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Remembers which service instance holds our handler, so a later instance change can
        /// detach from the old one before attaching to the new one.
        /// </summary>
        private Silver.Services.EditorServices.ICardEditorService subscribedCardEs;

        protected override void OnParametersSet()
        {
            // Comparing references keeps the handler from being added again on every parameter
            // update; without this guard each update would add another subscription and trigger
            // one more re-render per selection.
            if (subscribedCardEs != CardEs)
            {
                // Unsubscribe from old instance
                if (subscribedCardEs != null)
                {
                    subscribedCardEs.OnEditCardControlSelect -= OnEditCardControlSelect;
                }

                // Update reference
                subscribedCardEs = CardEs;

                // Subscribe to new instance
                if (subscribedCardEs != null)
                {
                    subscribedCardEs.OnEditCardControlSelect += OnEditCardControlSelect;
                }
            }
        }

        /// <summary>
        /// The selected control id is not used here, because the render reads the current card
        /// straight from the service. InvokeAsync runs StateHasChanged on the renderer's
        /// synchronization context, since the event may be raised from outside it; the returned
        /// task is discarded.
        /// </summary>
        private void OnEditCardControlSelect(Guid controlId)
        {
            _ = InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Detaching here stops the service from holding on to this component after it is removed
        /// and calling StateHasChanged on a disposed instance.
        /// </summary>
        public void Dispose()
        {
            if (subscribedCardEs != null)
            {
                subscribedCardEs.OnEditCardControlSelect -= OnEditCardControlSelect;
                subscribedCardEs = null;
            }
        }
    }
}
