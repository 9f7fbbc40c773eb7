/*
 * Shows a tab-set card control inside a parent container and ties it to the card editor service.
 * Clicking a tab header or switching tabs makes that tab the card being edited. A context menu
 * adds tabs, copies, cuts or removes the whole tab set, and asks for confirmation first when any
 * tab still holds controls. A flag keeps the component to one subscription to the service's
 * deselect event, which Dispose removes. Small enum helpers turn stored setting strings into the
 * tab component's options.
 */
using Microsoft.AspNetCore.Components;
using Silver.Models.Template;
using Silver.Services.EditorServices;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Containers
{
    public partial class CardTabContainerComponent : SilverSolutionComponentBase, IDisposable
    {
        [Inject] private ICardEditorService cardEs { get; set; }
        [Inject] SfDialogService DialogService { get; set; }

        [Parameter] public TabsContainer TabsContainer { get; set; }
        [Parameter] public ICardContainer ParentContainer { get; set; }
        /// <summary>
        /// Invoked only after the tab set has been taken out of ParentContainer.
        /// </summary>
        [Parameter] public EventCallback OnRemove { get; set; }

        protected override void OnInitialized() => SubscribeToCardEditorEvents();
        protected override void OnParametersSet() => SubscribeToCardEditorEvents();






        /// <summary>
        /// Both OnInitialized and OnParametersSet subscribe, so without this flag every parameter
        /// update would attach another deselect handler.
        /// </summary>
        private bool editCardDeselectSubscribed = false;

        private void SubscribeToCardEditorEvents()
        {
            if (editCardDeselectSubscribed) return;
            cardEs.OnEditCardDeselect += OnEditCardDeselect;
            editCardDeselectSubscribed = true;
        }

        /// <summary>
        /// The service raises the deselect event for every control, so only the id of this tab set
        /// or of one of its tabs (whose header shows the selection) re-renders it; InvokeAsync is
        /// used because the event may fire off the render thread.
        /// </summary>
        private void OnEditCardDeselect(string id)
        {
            if (id == TabsContainer.ControlId.ToString() || TabsContainer.Controls.Any(x => x.ControlId.ToString() == id))
            {
                Console.WriteLine("TabsContainer Deselected");
                InvokeAsync(StateHasChanged);
            }
        }



        /// <summary>
        /// Used to look up tab items and change the selected tab.
        /// </summary>
        private SfTab tabs;



        /// <summary>
        /// Marks the clicked tab for editing first, then calls SelectAsync only when that tab is
        /// not already shown.
        /// </summary>
        private async Task TabClickHandler(TabContainer tabContainer)
        {
            cardEs.SelectEditCard(tabContainer);

            TabItem tab = tabs.GetTabItemById(tabContainer.TabId);

            if (tab.TabIndex != tabs.SelectedItem)
            {
                await tabs.SelectAsync(tab.TabIndex);
            }
        }

        private async Task selectedHandler(MenuEventArgs<MenuItem> args)
        {
            // Uses Contains, so any menu id that includes "AddTab" appends a new empty tab; the
            // other ids must match exactly, and an id that matches none of them does nothing.
            if (args.Item.Id.Contains("AddTab"))
            {
                TabsContainer.Controls.Add(new TabContainer());
            }
            else if (args.Item.Id == "Copy")
            {
                // Copy and Cut hand the service the parent container along with the tab set.
                cardEs.CopyItem(TabsContainer, ParentContainer);
            }
            else if (args.Item.Id == "Cut")
            {
                cardEs.CutItem(TabsContainer, ParentContainer);
            }
            else if (args.Item.Id == "Remove")
            {
                await Remove();
            }
        }

        private bool SubTabHasItems(ICardControl c)
        {
            // The cast assumes every control in a tab set is a TabContainer; any other type throws
            // InvalidCastException.
            TabContainer container = (TabContainer) c;
            return container.Controls.Count > 0;
        }
        private async Task Remove()
        {
            // Asks only when at least one tab holds controls; empty tab sets are removed straight
            // away, and a declined dialog leaves everything in place.
            if (TabsContainer.Controls.Any(x=> SubTabHasItems(x)))
            {
                var rtn = await DialogService.ConfirmAsync("One or more tabs have items which will also be removed", null, new DialogOptions()
                {
                    PrimaryButtonOptions = new DialogButtonOptions()
                    {
                        Content = "Remove Anyway"
                    }
                });

                if (!rtn) return;
            }

            ParentContainer.Controls.Remove(TabsContainer);
            await OnRemove.InvokeAsync();
        }


        public void DisableSwiping(SelectingEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;
                // A cancelled swipe leaves the edit selection on the shown tab.
                return;
            }
            // SelectingIndex indexes Controls directly, which relies on the tab order matching the
            // Controls order.
            cardEs.SelectEditCard((TabsContainer.Controls[args.SelectingIndex]));
        }

        private AnimationEffect GetAnimation(string animationName)
        {
            // The TryParse result is ignored, so a null or unknown name yields the enum's zero
            // value.
            Enum.TryParse(animationName, out AnimationEffect rt);
            return rt;
        }

        private HeaderPosition GetHeaderPosition(string hpStr)
        {
            // An unparseable position string falls back to the enum's zero value in the same way.
            Enum.TryParse(hpStr, out HeaderPosition hp);
            return hp;
        }

        private OverflowMode GetShowMoreStyle(string ofStr)
        {
            Enum.TryParse(ofStr, out OverflowMode of);
            return of;
        }

        public void Dispose()
        {
            // Detaches only if subscribed, then clears the flag so a repeated Dispose does
            // nothing.
            if (!editCardDeselectSubscribed) return;
            cardEs.OnEditCardDeselect -= OnEditCardDeselect;
            editCardDeselectSubscribed = false;
        }
    }
}
