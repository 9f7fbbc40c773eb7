/*
 * Edits one user dashboard grid layout, held in a GridEditState. The user can insert and delete
 * grid tracks, remove placed items, and save the layout into the solution's configurations. The
 * component uses the GridEditState passed by its parent, or builds one around UserGridLayout. It
 * subscribes to that state's OnNewItemDrop event so drops re-render the view, swaps the
 * subscription when the parameter changes, and releases it in Dispose. Saving reads the
 * configurations from ISolutionService, checks the layout name, replaces or appends the layout,
 * writes the configurations back, and may navigate to the return URL.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

using Newtonsoft.Json;

using Silver.Blazor.BlazorExtensions;
using Silver.Blazor.Editor.Data;
using Silver.Models;
using Silver.Models.Actions;
using Silver.Models.Dashboard.Grid;
using Silver.Services;
using Silver.Services.EditorServices;


namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.UserDashboard
{
    public partial class UserDashboardEditorComponent: SilverSolutionComponentBase, IDisposable
    {

        [Inject]
        private NavigationManager navManager { get; set; }

        [Inject]
        IActionEditService actionEditService { get; set; }

        [Inject]
        Blazored.Toast.Services.IToastService toastService { get; set; }

        [Inject]
        ISolutionService solutionService { get; set; }

        /// <summary>
        /// Validation message set by SaveDashboard; an empty string means the last save passed both
        /// name checks.
        /// </summary>
        string nameError = "";

        [Parameter]
        public bool IsViewMode { get; set; } = false;

        /// <summary>
        /// Backs the save-as dialog together with the two fields below; a successful SaveAsClicked
        /// closes it.
        /// </summary>
        bool newDashPopup = false;
        string newDashName = "";
        string newDashError = "";

        [Parameter]
        public GridLayoutModel UserGridLayout { get; set; }

        [Parameter]
        public GridEditState GridEditState { get; set; }
        /// <summary>
        /// The exact instance the drop handler is attached to, so it can be detached from that
        /// instance when the parameter changes or on Dispose.
        /// </summary>
        private GridEditState subscribedGridEditState;

        protected override void OnInitialized()
        {
            // A state is built here only when the parent passed none, and it wraps UserGridLayout.
            if (GridEditState == null)
            {
                GridEditState = new GridEditState(UserGridLayout);
            }
            UpdateGridEditStateSubscription();
        }

        protected override void OnParametersSet()
        {
            // Parameters can arrive again with another GridEditState, so the subscription is
            // rechecked before that state is read.
            UpdateGridEditStateSubscription();
            newDashName = GridEditState.GridLayout.LayoutName;
            // Both gap sizes are made non-null here so GetColumnGaps and GetRowGaps can call
            // GetStyleValueString directly.
            GridEditState.GridLayout.RowGaps ??= new Models.Template.Sizing();
            GridEditState.GridLayout.ColumnsGap ??= new Models.Template.Sizing();
        }

        private void UpdateGridEditStateSubscription()
        {
            // The same instance, including both being null, needs no change, and returning here
            // prevents subscribing the handler twice.
            if (subscribedGridEditState == GridEditState)
            {
                return;
            }

            if (subscribedGridEditState != null)
            {
                subscribedGridEditState.OnNewItemDrop -= OnNewItemDrop;
            }

            subscribedGridEditState = GridEditState;
            if (subscribedGridEditState != null)
            {
                subscribedGridEditState.OnNewItemDrop += OnNewItemDrop;
            }
        }
        /// <summary>
        /// The event may be raised outside the renderer's context, so InvokeAsync queues
        /// StateHasChanged onto it.
        /// </summary>
        private async void OnNewItemDrop(string id)
        {
            await InvokeAsync(StateHasChanged);
        }
        public void Dispose()
        {
            if (subscribedGridEditState != null)
            {
                subscribedGridEditState.OnNewItemDrop -= OnNewItemDrop;
                subscribedGridEditState = null;
            }
        }

        private string GetColumnGaps()
        {
            var reslt = GridEditState.GridLayout.ColumnsGap.GetStyleValueString();
            return reslt;
        }
        private string GetRowGaps()
        {
            var reslt = GridEditState.GridLayout.RowGaps.GetStyleValueString();
            return reslt;
        }

        /// <summary>
        /// A true Value inserts the track, and a false one only re-renders. OrderNumber is treated
        /// as 1-based: with OrderNumber 2, an item spanning 2..4 moves to 3..5, an item spanning
        /// 1..2 is untouched, and the track goes in at list index 1. With isRow true the code edits
        /// column positions and the Columns list; with false it edits rows.
        /// </summary>
        private void GridUpdated(bool isRow, KeyValuePair<IGridTemplateModel, bool> gridTempPair)
        {
            if (gridTempPair.Value)
            {
                if (isRow)
                {
                    foreach (var layoutItem in GridEditState.GridLayout.LayoutItems.Where(x => x.ColumnStart >= gridTempPair.Key.OrderNumber))
                    {
                        layoutItem.ColumnStart += 1;
                        layoutItem.ColumnEnd += 1;
                    }
                    GridEditState.GridLayout.Columns.Insert(gridTempPair.Key.OrderNumber - 1, gridTempPair.Key);
                }
                else
                {
                    foreach (var layoutItem in GridEditState.GridLayout.LayoutItems.Where(x => x.RowStart >= gridTempPair.Key.OrderNumber))
                    {
                        layoutItem.RowStart += 1;
                        layoutItem.RowEnd += 1;
                    }
                    GridEditState.GridLayout.Rows.Insert(gridTempPair.Key.OrderNumber - 1, gridTempPair.Key);
                }
            }
            StateHasChanged();
        }

        private async Task SaveDashboard(bool hasReturnUrl = false)
        {
            // Configurations are fetched fresh on each save, and the edited list is written back
            // below.
            SolutionConfigurations solutionConfiguration = solutionService.GetSolutionConfigurations(Solution);

            solutionConfiguration.UserDashboardLayouts ??= [];

            if (string.IsNullOrEmpty(GridEditState.GridLayout.LayoutName))
            {
                //Show Error
                nameError = "Name field is empty";
            }
            else
            {
                // The layout's own Id is excluded, so saving again under an unchanged name passes.
                if (solutionConfiguration.UserDashboardLayouts.Any(x => x.Id != GridEditState.GridLayout.Id && x.LayoutName == GridEditState.GridLayout.LayoutName))
                {
                    //Show Error
                    nameError = "Name does exist";
                }
                else
                {
                    nameError = "";
                    // An existing layout is replaced at its old index, so the order of dashboards
                    // is kept. One at index 1 stays at index 1.
                    if (solutionConfiguration.UserDashboardLayouts.Any(x => x.Id == GridEditState.GridLayout.Id))
                    {
                        var dashboard = solutionConfiguration.UserDashboardLayouts.FirstOrDefault(x => x.Id == GridEditState.GridLayout.Id);
                        var index = solutionConfiguration.UserDashboardLayouts.IndexOf(dashboard);
                        solutionConfiguration.UserDashboardLayouts.Remove(dashboard);
                        solutionConfiguration.UserDashboardLayouts.Insert(index, GridEditState.GridLayout);
                    }
                    else if (!solutionConfiguration.UserDashboardLayouts.Any(x => x.Id == GridEditState.GridLayout.Id))
                    {
                        solutionConfiguration.UserDashboardLayouts.Add(GridEditState.GridLayout);
                    }
                    solutionService.SaveSolutionConfigurations(Solution, solutionConfiguration);
                    toastService.ShowSuccess("Dashboard Saved Successfuly");

                    // Navigation happens only when the caller asks for it and a return URL exists;
                    // otherwise the editor stays open.
                    if (hasReturnUrl)
                    {
                        string returnUrl = navManager.GetReturnUrl();
                        if (!string.IsNullOrEmpty(returnUrl))
                        {
                            navManager.NavigateTo(returnUrl, false, false);
                        }
                    }
                }
            }
        }
        private void DeleteLayoutItem(IGridBaseLayoutItem layoutItem)
        {
            GridEditState.GridLayout.LayoutItems.Remove(layoutItem);
            StateHasChanged();
        }
        /// <summary>
        /// Here index is a 1-based track number. Deleting track 2: an item spanning 3..5 becomes
        /// 2..4. An item spanning 1..3 becomes 1..2. An item spanning 2..3 stays 2..3 and now
        /// covers what was track 3.
        /// </summary>
        private void DeleteGrid(int index, bool isRow)
        {
            if (isRow)
            {
                GridEditState.GridLayout.Columns.RemoveAt(index - 1);
                // the reverse of GridUpdated: each edge after the deleted track moves back, and an item keeps one track
                foreach (var layoutItem in GridEditState.GridLayout.LayoutItems)
                {
                    layoutItem.ColumnStart -= layoutItem.ColumnStart > index ? 1 : 0;
                    layoutItem.ColumnEnd -= layoutItem.ColumnEnd > Math.Max(index, layoutItem.ColumnStart + 1) ? 1 : 0;
                }
            }
            else
            {
                GridEditState.GridLayout.Rows.RemoveAt(index - 1);
                foreach (var layoutItem in GridEditState.GridLayout.LayoutItems)
                {
                    layoutItem.RowStart -= layoutItem.RowStart > index ? 1 : 0;
                    layoutItem.RowEnd -= layoutItem.RowEnd > Math.Max(index, layoutItem.RowStart + 1) ? 1 : 0;
                }
            }
        }
        /// <summary>
        /// Leaves without saving anything.
        /// </summary>
        private void CancelClicked()
        {
            var returnUrl = navManager.GetReturnUrl();
            navManager.NavigateTo(navManager.GetReturnUrl());
        }
        /// <summary>
        /// The name is checked against every layout, including the current one, because the copy
        /// gets a new Id. The current GridLayout object itself is renamed, given the new Id and
        /// added, rather than copied.
        /// </summary>
        private void SaveAsClicked()
        {
            SolutionConfigurations solutionConfiguration = solutionService.GetSolutionConfigurations(Solution);
            solutionConfiguration.UserDashboardLayouts ??= [];
            if (string.IsNullOrEmpty(newDashName))
            {
                newDashError = "Name field is empty";
            }
            else if (solutionConfiguration.UserDashboardLayouts.Any(x => x.LayoutName == newDashName))
            {
                //Show Error
                newDashError = "Name does exist";
            }
            else
            {
                GridEditState.GridLayout.LayoutName = newDashName;
                GridEditState.GridLayout.Id = Guid.NewGuid().ToString();
                solutionConfiguration.UserDashboardLayouts.Add(GridEditState.GridLayout);
                solutionService.SaveSolutionConfigurations(Solution, null);
                toastService.ShowSuccess("New dashboard saved successfuly");
                newDashPopup = false;
                newDashName = GridEditState.GridLayout.LayoutName;
                // Opens the editor route for the new Id. The return URL is URL-encoded so that it
                // survives as one query value.
                navManager.NavigateTo($"/Editor/{Solution.Configuration.ID}/UserDashboard/{GridEditState.GridLayout.Id}?returnurl={System.Net.WebUtility.UrlEncode(navManager.GetReturnUrl())}");
            }
        }
        /// <summary>
        /// Builds a new list on each call, filled only with the security suggestions from
        /// IActionEditService.
        /// </summary>
        private List<MonacoSuggestionModel> GetSuggestions()
        {
            List<MonacoSuggestionModel> suggestions = new();
            suggestions.AddRange(actionEditService.GetSecuritySuggestions());
            return suggestions;
        }
    }
}
