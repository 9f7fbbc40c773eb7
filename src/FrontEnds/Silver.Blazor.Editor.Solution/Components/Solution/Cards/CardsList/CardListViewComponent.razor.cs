/*
 * Re-renders one card list view when the injected card editor service reports that the control it
 * shows was selected or deselected for editing. Each parameter update (re)attaches handlers to the
 * service's select and deselect events, moving them if the injected instance has changed. Dispose
 * detaches them so the service stops calling into a removed component.
 */
using Microsoft.AspNetCore.Components;
using Silver.Models.Template;
using Silver.Services.EditorServices;
namespace Silver.Blazor.Editor.Components.Solution.Cards.CardsList
{
    public partial class CardListViewComponent : SilverSolutionComponentBase, IDisposable
    {
        [Inject] private ICardEditorService cardES { get; set; }

        [Parameter] public int Dept { get; set; } = 0;

        [Parameter] public ICardControl Control { get; set; } = null;

        /// <summary>
        /// The service instance that currently holds this component's handlers, so handlers are
        /// attached once per instance and Dispose knows where to detach them.
        /// </summary>
        private ICardEditorService subscribedCardEditorService = null;



        protected override void OnParametersSet()
        {
            // Returns early on later parameter updates; otherwise each update would add the
            // handlers again and one event would re-render several times.
            if (subscribedCardEditorService == cardES) return;
            if (subscribedCardEditorService != null)
            {
                subscribedCardEditorService.OnEditCardControlSelect -= OnEditCardControlSelect;
                subscribedCardEditorService.OnEditCardDeselect -= OnEditCardDeselect;
            }

            subscribedCardEditorService = cardES;
            subscribedCardEditorService.OnEditCardControlSelect += OnEditCardControlSelect;
            subscribedCardEditorService.OnEditCardDeselect += OnEditCardDeselect;
        }

        private void OnEditCardControlSelect(Guid id)
        {
            // With no Control the left side is a null Guid?, so no id matches.
            if (id == Control?.ControlId)
            {
                InvokeAsync(StateHasChanged);
            }
        }
        private void OnEditCardDeselect(string id)
        {
            // Deselect ids arrive as strings, so the Guid is compared through its string form.
            if (id == Control?.ControlId.ToString())
            {
                InvokeAsync(StateHasChanged);
            }
        }



        public void Dispose()
        {
            if (subscribedCardEditorService == null) return;

            subscribedCardEditorService.OnEditCardControlSelect -= OnEditCardControlSelect;
            subscribedCardEditorService.OnEditCardDeselect -= OnEditCardDeselect;

            subscribedCardEditorService = null;
        }





    }
}
