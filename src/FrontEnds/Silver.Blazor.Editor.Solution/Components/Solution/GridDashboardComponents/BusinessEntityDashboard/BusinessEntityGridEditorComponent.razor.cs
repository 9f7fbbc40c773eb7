/*
 * Renders an editor for a business-entity grid dashboard: a toolbar, a side panel of save actions,
 * the CSS grid with its track tools and layout items, and a modal Save As dialog. Edits change the
 * GridLayout held by a GridEditState. That state is cascaded to child components along with
 * IsViewMode, the loaded BusinessEntityEditModel and editor suggestions. Saving copies the layout
 * into the solution configuration's BusinessEntityGridLayouts list and persists it through the
 * solution service. The component listens to the state's OnNewItemDrop event to re-render, moves
 * that subscription when a different state object arrives, and removes it on Dispose.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.BlazorExtensions;
using Silver.Blazor.Editor.Components.General.StateMethodButtons;
using Silver.Blazor.Editor.Components.General.UiEditor;
using Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid;
using Silver.Blazor.Editor.Data;
using Silver.Models.Dashboard.Grid;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Services;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.BusinessEntityDashboard
{
    /// <summary>
    /// The render tree is written by hand in BuildRenderTree instead of markup. Dispose exists to
    /// detach the OnNewItemDrop handler from the last subscribed state.
    /// </summary>
    public class BusinessEntityGridEditorComponent : SilverSolutionComponentBase, IDisposable
    {
        #region Parameters
        /// <summary>
        /// Read only in OnInitialized, and only when no GridEditState was passed; later changes to
        /// this parameter do not reach a state that already exists.
        /// </summary>
        [Parameter]
        public GridLayoutModel GridLayout { get; set; }
        /// <summary>
        /// Edits here change this object's GridLayout directly. When a different instance arrives
        /// later, the event subscription moves to it.
        /// </summary>
        [Parameter] public GridEditState GridEditState { get; set; }
        /// <summary>
        /// Loaded from bseService whenever the layout names a business entity; when the name is
        /// empty it keeps its earlier value. It is cascaded as "BSE" and fed to the suggestion
        /// list.
        /// </summary>
        public BusinessEntityEditModel BSE;
        [Parameter]
        public List<string>? BSEList { get; set; }
        /// <summary>
        /// True hides the toolbar, the save panel and the row and column tools, leaving only the
        /// grid and its items. It is also cascaded as "IsViewMode".
        /// </summary>
        [Parameter] public bool IsViewMode { get; set; } = false;
        #endregion
        #region Properties
        [Inject]
        IBusinessEntityEditService bseService { get; set; }
        [Inject]
        NavigationManager navManager { get; set; }
        [Inject]
        private IActionEditService actionEditService { get; set; }
        [Inject]
        IToastService toastService { get; set; }
        [Inject]
        ISolutionService solutionService { get; set; }
        /// <summary>
        /// Validation message set by SaveDashboard. The toolbar shows it with a leading asterisk
        /// while it is non-empty, and only a successful save clears it.
        /// </summary>
        string nameError = "";

        /// <summary>
        /// Bound two-way to the Save As dialog's Visible parameter.
        /// </summary>
        bool newDashPopup = false;
        /// <summary>
        /// Name typed in the Save As dialog.
        /// </summary>
        string newDashName = "";
        /// <summary>
        /// Set by SaveAsClicked and shown at the top of the dialog content while it is non-empty.
        /// </summary>
        string newDashError = "";
        #endregion
        #region Methods
        /// <summary>
        /// Builds a state around the GridLayout parameter only when the parent passed none, then
        /// subscribes to it. This runs once, before the first OnParametersSet.
        /// </summary>
        protected override void OnInitialized()
        {
            if (GridEditState == null)
            {
                GridEditState = new GridEditState(GridLayout);
            }

            EnsureGridEditStateSubscription();
        }
        protected override void OnParametersSet()
        {
            EnsureGridEditStateSubscription();
            // With no layout nothing is drawn, so there is nothing to set.
            if (GridEditState.GridLayout == null) return;
            // Rendering reads both gap objects through GetStyleValueString and binds them to the
            // SizingInput controls. They are created here so those reads and bindings have an
            // object to work on, and ??= keeps any values already present.
            GridEditState.GridLayout.RowGaps ??= new();
            GridEditState.GridLayout.ColumnsGap ??= new();
            // Seeds the Save As dialog with the current name. Any text typed there is overwritten
            // on the next parameter update.
            newDashName = GridEditState.GridLayout.LayoutName;
            // No lookup is made for an empty entity name, so BSE keeps its previous value and the
            // grid area shows the "No Business Entity Selected" message instead.
            if (!string.IsNullOrEmpty(GridEditState.GridLayout.BusinessEntity))
            {
                BSE = bseService.Get(Solution, GridEditState.GridLayout.BusinessEntity);
            }
        }

        /// <summary>
        /// The state whose OnNewItemDrop currently holds this component's handler. It is tracked
        /// apart from GridEditState so the handler can still be removed from the old object after
        /// the parameter changes.
        /// </summary>
        private GridEditState? subscribedGridEditState;

        /// <summary>
        /// Called from both OnInitialized and OnParametersSet. The reference check makes repeated
        /// calls no-ops, so the handler is added at most once per state object and is removed from
        /// a state that was replaced.
        /// </summary>
        private void EnsureGridEditStateSubscription()
        {
            if (ReferenceEquals(subscribedGridEditState, GridEditState))
            {
                return;
            }

            if (subscribedGridEditState != null)
            {
                subscribedGridEditState.OnNewItemDrop -= OnNewItemDrop;
            }

            subscribedGridEditState = GridEditState;
            // A null state just clears the subscription; no handler is added.
            if (subscribedGridEditState != null)
            {
                subscribedGridEditState.OnNewItemDrop += OnNewItemDrop;
            }
        }

        /// <summary>
        /// InvokeAsync runs StateHasChanged on the renderer's dispatcher, which is needed when the
        /// event is raised from another context. The void return is the shape the event delegate
        /// requires.
        /// </summary>
        private async void OnNewItemDrop(string id)
        {
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Detaches from the last subscribed state and forgets it, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (subscribedGridEditState != null)
            {
                subscribedGridEditState.OnNewItemDrop -= OnNewItemDrop;
                subscribedGridEditState = null;
            }
        }


        /// <summary>
        /// Wired to the side panel's OnSaveClick, whose bool arrives as hasReturnUrl; true also
        /// navigates back after a successful save. A validation failure only sets nameError and
        /// leaves the configuration untouched.
        /// </summary>
        private async Task SaveDashboard(bool hasReturnUrl = false)
        {
             
            // A missing list is created first so the checks below have something to scan.
            var solutionConfiguration = solutionService.GetSolutionConfigurations(Solution);
            solutionConfiguration.BusinessEntityGridLayouts ??= new();
            {
                // An empty name is refused before any comparison.
                if (string.IsNullOrEmpty(GridEditState.GridLayout.LayoutName))
                {
                    nameError = "Name field is empty";
                }
                else if (solutionConfiguration.BusinessEntityGridLayouts.Any(x => x.Id != GridEditState.GridLayout.Id && x.LayoutName == GridEditState.GridLayout.LayoutName))
                {
                    // A clash counts only against layouts with a different Id, so re-saving a
                    // layout under its own name passes. Names are compared with ==, which is
                    // case-sensitive, so "Sales" and "sales" can both exist.
                    nameError = "Name does exist";
                }
                else
                {
                    // An entry with the same Id is replaced at its own index, keeping the list
                    // order. For example, saving a new B object into [A, B, C] yields [A, B', C]
                    // rather than [A, C, B'].
                    if (solutionConfiguration.BusinessEntityGridLayouts.Any(x => x.Id == GridEditState.GridLayout.Id))
                    {
                        var dashboard = solutionConfiguration.BusinessEntityGridLayouts.FirstOrDefault(x => x.Id == GridEditState.GridLayout.Id);
                        var index = solutionConfiguration.BusinessEntityGridLayouts.IndexOf(dashboard);
                        solutionConfiguration.BusinessEntityGridLayouts.Remove(dashboard);
                        solutionConfiguration.BusinessEntityGridLayouts.Insert(index, GridEditState.GridLayout);
                    }
                    else if (!solutionConfiguration.BusinessEntityGridLayouts.Any(x => x.Id == GridEditState.GridLayout.Id))
                    {
                        // A layout whose Id is not yet in the list is appended to the end.
                        solutionConfiguration.BusinessEntityGridLayouts.Add(GridEditState.GridLayout);
                    }
                    // Persisting happens only on the success path, after the list has been
                    // updated.
                    solutionService.SaveSolutionConfigurations(Solution);
                    toastService.ShowSuccess("Dashboard Saved Successfuly");
                    nameError = "";
                    if (hasReturnUrl)
                    {
                        // With no return URL the user stays on the page after the save.
                        var returnUrl = navManager.GetReturnUrl();
                        if (!string.IsNullOrEmpty(returnUrl))
                        {
                            navManager.NavigateTo(returnUrl);
                        }
                    }
                }
            }
        }
      
        /// <summary>
        /// Raised by a LayoutItemComponent with its own item. The item is removed from the layout's
        /// list and the grid is redrawn without it.
        /// </summary>
        private void DeleteLayoutItem(IGridBaseLayoutItem layoutItem)
        {
            // Remove the layout item from the layout items
            GridEditState.GridLayout.LayoutItems.Remove(layoutItem);
            StateHasChanged();
        }
        /// <summary>
        /// Turns the column gap Sizing into the CSS value used for column-gap in BuildMainGrid;
        /// GetRowGaps does the same for row-gap.
        /// </summary>
        private string GetColumnGaps()
        {
            var pixelString = GridEditState.GridLayout.ColumnsGap.GetStyleValueString();
            return pixelString;
        }
        private string GetRowGaps()
        {
            var pixelString = GridEditState.GridLayout.RowGaps.GetStyleValueString();
            return pixelString;
        }
        /// <summary>
        /// Receives a track from ToolItems; when the pair's Value is false, nothing changes apart
        /// from a re-render. OrderNumber is the 1-based position of the new track, so it is
        /// inserted at OrderNumber - 1. With isRow true the Columns list and column edges change;
        /// with false, the Rows list and row edges.
        /// </summary>
        private void GridUpdated(bool isRow, KeyValuePair<IGridTemplateModel, bool> gridTempPair)
        {
            if (gridTempPair.Value)
            {
                // Example: adding at OrderNumber 3 moves an item spanning 3 to 5 to 4 to 6 and
                // inserts the track at list index 2. An item that starts at 2 keeps both edges.
                if (isRow)
                {
                    // move all items that are after the new row
                    foreach (var item in GridEditState.GridLayout.LayoutItems.Where(x => x.ColumnStart >= gridTempPair.Key.OrderNumber))
                    {
                        item.ColumnStart += 1;
                        item.ColumnEnd += 1;
                    }
                    GridEditState.GridLayout.Columns.Insert(gridTempPair.Key.OrderNumber - 1, gridTempPair.Key);
                }
                else
                {
                    // move all items that are after the new row
                    foreach (var item in GridEditState.GridLayout.LayoutItems.Where(x => x.RowStart >= gridTempPair.Key.OrderNumber))
                    {
                        item.RowStart += 1;
                        item.RowEnd += 1;
                    }
                    GridEditState.GridLayout.Rows.Insert(gridTempPair.Key.OrderNumber - 1, gridTempPair.Key);
                }

            }
            StateHasChanged();
        }
        /// <summary>
        /// index is the 1-based track number from ToolItems, so the track is removed at index - 1.
        /// Unlike GridUpdated, every item is visited.
        /// </summary>
        private void DeleteGrid(int index, bool isRow)
        {
            if (isRow)
            {
                GridEditState.GridLayout.Columns.RemoveAt(index - 1);
                // the reverse of GridUpdated: each edge after the deleted track moves back, and an item keeps one track
                foreach (var item in GridEditState.GridLayout.LayoutItems)
                {
                    // The start is shifted first and the end test uses the shifted start. Deleting
                    // track 2: an item 3–5 becomes 2–4, an item 1–3 becomes 1–2, and an item 2–3
                    // stays 2–3.
                    item.ColumnStart -= item.ColumnStart > index ? 1 : 0;
                    item.ColumnEnd -= item.ColumnEnd > Math.Max(index, item.ColumnStart + 1) ? 1 : 0;
                }
            }
            else
            {
                // Same adjustment for Rows and row edges.
                GridEditState.GridLayout.Rows.RemoveAt(index - 1);
                foreach (var item in GridEditState.GridLayout.LayoutItems)
                {
                    item.RowStart -= item.RowStart > index ? 1 : 0;
                    item.RowEnd -= item.RowEnd > Math.Max(index, item.RowStart + 1) ? 1 : 0;
                }
            }
        }
        /// <summary>
        /// Navigates to the return URL without saving. Edits already written into the layout object
        /// are not undone here.
        /// </summary>
        private void CancelClicked()
        {
            navManager.NavigateTo(navManager.GetReturnUrl());
        }
        /// <summary>
        /// Unlike SaveDashboard, the duplicate check here ignores Id, so the current layout's own
        /// name is rejected too.
        /// </summary>
        private void SaveAsClicked()
        {
            var solutionConfiguration = solutionService.GetSolutionConfigurations(Solution);
            solutionConfiguration.BusinessEntityGridLayouts ??= new();
            if (string.IsNullOrEmpty(newDashName))
            {
                newDashError = "Name field is empty";
            }
            else if (solutionConfiguration.BusinessEntityGridLayouts.Any(x => x.LayoutName == newDashName))
            {
                newDashError = "Name does exist";
            }
            else
            {

                // The current layout object itself is renamed and given a new Guid Id before being
                // appended, so the editor keeps working on that object under its new identity.
                GridEditState.GridLayout.LayoutName = newDashName;
                GridEditState.GridLayout.Id = Guid.NewGuid().ToString();
                solutionConfiguration.BusinessEntityGridLayouts.Add(GridEditState.GridLayout);
                solutionService.SaveSolutionConfigurations(Solution);
                toastService.ShowSuccess("New dashboard saved successfuly");
                newDashPopup = false;
                newDashName = GridEditState.GridLayout.LayoutName;
                // Routes to the editor page for the new Id and carries the current return URL
                // along. WebUtility.UrlEncode keeps it intact as a single query value.
                navManager.NavigateTo($"/Editor/{Solution.Configuration.ID}/BusinessDashboard/{GridEditState.GridLayout.Id}?returnurl={System.Net.WebUtility.UrlEncode(navManager.GetReturnUrl())}");
            }
        }

        /// <summary>
        /// Runs from the drop-down's OnValueSelect event with the chosen item. Besides storing the
        /// name, it reloads BSE so the cascaded entity model and suggestions match the new
        /// selection.
        /// </summary>
        private void BusinessEntitySelected(SelectEventArgs<string> args)
        {

            GridEditState.GridLayout.BusinessEntity = args.ItemData;
            BSE = bseService.Get(Solution, GridEditState.GridLayout.BusinessEntity);
        } 
        /// <summary>
        /// Builds a new list on each call: security suggestions first, then the entries
        /// ActionEditService adds for BSE under "Local".
        /// </summary>
        private  List<Silver.Models.Actions.MonacoSuggestionModel> GetSbeSuggestions()
        {
            List<Silver.Models.Actions.MonacoSuggestionModel> suggestions = new List<Silver.Models.Actions.MonacoSuggestionModel>();          
            suggestions.AddRange(actionEditService.GetSecuritySuggestions());
            ActionEditService.AddBusinessEntitySuggestions(suggestions, BSE, "Local");
            return suggestions;
        }
        #endregion
        #region Rendering
        /// <summary>
        /// The renderer diffs frames by sequence number. Each number must stay a literal that is
        /// unique within its builder and unchanged between renders, so new frames need new numbers.
        /// The dialog is built outside both cascades, so it receives neither value.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Named cascading values reach only children whose cascading parameter uses the same
            // Name: "GridEditState" here and "IsViewMode" below.
            builder.OpenComponent<CascadingValue<GridEditState>>(0);
            builder.AddComponentParameter(1, "Value", GridEditState);
            builder.AddComponentParameter(2, "Name", "GridEditState");
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(stateBuilder =>
            {
                stateBuilder.OpenComponent<CascadingValue<bool>>(4);
                stateBuilder.AddComponentParameter(5, "Name", "IsViewMode");
                stateBuilder.AddComponentParameter(6, "Value", IsViewMode);
                stateBuilder.AddComponentParameter(7, "ChildContent", (RenderFragment)(contentBuilder =>
                {
                    // A state without a layout renders nothing inside the cascades, while the
                    // dialog still renders.
                    if (GridEditState.GridLayout != null)
                    {
                        if (!IsViewMode)
                        {
                            BuildToolbar(contentBuilder);
                        }
                        BuildGridLayout(contentBuilder);
                    }
                }));
                stateBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            BuildSaveAsDialog(builder);
        }

        /// <summary>
        /// Lays out an error line, the name box, the optional entity drop-down, the visibility
        /// buttons, then a right-aligned group with both gaps and the grid-line switch. Most
        /// controls write straight into GridEditState.GridLayout through their change callbacks;
        /// the gap inputs are the exception.
        /// </summary>
        private void BuildToolbar(RenderTreeBuilder builder)
        {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "grid-toolbars");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "save-button");
            if (!string.IsNullOrEmpty(nameError))
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "ms-2 text-danger");
                builder.AddContent(14, "* " + nameError);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "panel-toolbar");

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "ms-2");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "panel-items d-flex");
            builder.AddMarkupContent(22, "<div class=\"d-flex align-items-center\">Name</div>");
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "ms-1 d-flex align-items-center");
            builder.OpenComponent<SfTextBox>(25);
            builder.AddComponentParameter(26, "Value", GridEditState.GridLayout.LayoutName);
            // Value, ValueChanged and ValueExpression together make a two-way binding.
            // ValueExpression tells the input which property it is bound to.
            builder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => GridEditState.GridLayout.LayoutName = value));
            builder.AddComponentParameter(28, "ValueExpression", (Expression<Func<string>>)(() => GridEditState.GridLayout.LayoutName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "ms-2");
            if (BSEList != null)
            {
                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "panel-items d-flex");
                builder.AddMarkupContent(34, "<div class=\"d-flex align-items-center\">Business Entity</div>");
                builder.OpenElement(35, "div");
                builder.AddAttribute(36, "class", "ms-1 d-flex align-items-center");
                builder.OpenComponent<SfDropDownList<string, string>>(37);
                builder.AddComponentParameter(38, "DataSource", BSEList);
                builder.AddComponentParameter(39, "Value", GridEditState.GridLayout.BusinessEntity);
                // The name is stored here and again by BusinessEntitySelected, which also reloads
                // BSE.
                builder.AddComponentParameter(40, "ValueChanged", EventCallback.Factory.Create<string>(this, value => GridEditState.GridLayout.BusinessEntity = value));
                builder.AddComponentParameter(41, "ValueExpression", (Expression<Func<string>>)(() => GridEditState.GridLayout.BusinessEntity));
                builder.AddComponentParameter(42, "ChildContent", (RenderFragment)(eventsBuilder =>
                {
                    eventsBuilder.OpenComponent<DropDownListEvents<string, string>>(43);
                    eventsBuilder.AddComponentParameter(44, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, BusinessEntitySelected));
                    eventsBuilder.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "panel-items d-flex ms-3 me-2 ");
            builder.AddMarkupContent(48, "<div class=\"d-flex align-items-center\">Visible : </div>");
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "ms-1 d-flex align-items-center");
            builder.OpenComponent<TriStateMethodActionButtons>(51);
            builder.AddComponentParameter(52, "FalseLabel", "Disable");
            builder.AddComponentParameter(53, "TrueLabel", "Enable");
            builder.AddComponentParameter(54, "SourceAction", "Visibility");
            // Visible is a string value here, edited together with VisibleMethodAction. Each is
            // written back through its own callback.
            builder.AddComponentParameter(55, "Value", GridEditState.GridLayout.Visible);
            builder.AddComponentParameter(56, "ValueChanged", EventCallback.Factory.Create<string>(this, value => GridEditState.GridLayout.Visible = value));
            builder.AddComponentParameter(57, "MethodCallerAction", GridEditState.GridLayout.VisibleMethodAction);
            builder.AddComponentParameter(58, "MethodCallerActionChanged", EventCallback.Factory.Create<Silver.Models.Actions.MethodCallerAction>(this, value => GridEditState.GridLayout.VisibleMethodAction = value));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "panel-controller d-flex ms-auto me-2");

            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "panel-items d-flex me-3  ");
            builder.AddMarkupContent(64, "<div class=\"d-flex align-items-center\">Columns Gap:</div>");
            builder.OpenElement(65, "div");
            builder.AddAttribute(66, "class", "ms-1 d-flex align-items-center");
            builder.OpenComponent<SizingInput>(67);
            builder.AddComponentParameter(68, "Sizing", GridEditState.GridLayout.ColumnsGap);
            // The callback only re-renders and ignores its argument. The new gap therefore reaches
            // the style string only through the Sizing object passed in; the row gap input below
            // works the same way.
            builder.AddComponentParameter(69, "OnSizingChange", EventCallback.Factory.Create<Silver.Models.Template.Sizing>(this, StateHasChanged));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "panel-items d-flex me-3  ");
            builder.AddMarkupContent(73, "<div class=\"d-flex align-items-center\">Rows Gap:</div>");
            builder.OpenElement(74, "div");
            builder.AddAttribute(75, "class", "ms-1 d-flex align-items-center");
            builder.OpenComponent<SizingInput>(76);
            builder.AddComponentParameter(77, "Sizing", GridEditState.GridLayout.RowGaps);
            builder.AddComponentParameter(78, "OnSizingChange", EventCallback.Factory.Create<Silver.Models.Template.Sizing>(this, StateHasChanged));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "panel-items d-flex ms-4 me-2 ");
            builder.AddMarkupContent(82, "<div class=\"d-flex align-items-center\">Grid</div>");
            builder.OpenElement(83, "div");
            builder.AddAttribute(84, "class", "ms-1 d-flex align-items-center");
            builder.OpenComponent<SfSwitch<bool>>(85);
            builder.AddComponentParameter(86, "Checked", GridEditState.GridLayout.ShowGridLines);
            builder.AddComponentParameter(87, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => GridEditState.GridLayout.ShowGridLines = value));
            builder.AddComponentParameter(88, "CheckedExpression", (Expression<Func<bool>>)(() => GridEditState.GridLayout.ShowGridLines));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The save panel beside the grid appears only in edit mode.
        /// </summary>
        private void BuildGridLayout(RenderTreeBuilder builder)
        {
            builder.OpenElement(89, "div");
            builder.AddAttribute(90, "class", "grid-layout");
            if (!IsViewMode)
            {
                builder.OpenElement(91, "div");
                builder.AddAttribute(92, "class", "layout-items");
                builder.AddAttribute(93, "style", "width:220px;margin-right:.5rem;");
                builder.OpenComponent<DashboardLayoutItmesComponent>(94);
                builder.AddComponentParameter(95, "OnSaveClick", EventCallback.Factory.Create<bool>(this, SaveDashboard));
                builder.AddComponentParameter(96, "OnCancelClick", EventCallback.Factory.Create(this, CancelClicked));
                // Save As only opens the dialog; validation and saving happen in SaveAsClicked.
                builder.AddComponentParameter(97, "OnSaveAsClick", EventCallback.Factory.Create(this, () => newDashPopup = true));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenElement(98, "div");
            builder.AddAttribute(99, "class", "grid-container");
            // With no entity, only a warning is drawn: BSE and the suggestions are not cascaded
            // and no grid is built.
            if (string.IsNullOrEmpty(GridEditState.GridLayout.BusinessEntity))
            {
                builder.AddMarkupContent(100, "<div class=\"text-danger ms-3 mt-3\">* No Business Entity Selected</div>");
            }
            else
            {
                builder.OpenComponent<CascadingValue<BusinessEntityEditModel>>(101);
                builder.AddComponentParameter(102, "Name", "BSE");
                builder.AddComponentParameter(103, "Value", BSE);
                builder.AddComponentParameter(104, "ChildContent", (RenderFragment)(entityBuilder =>
                {
                    entityBuilder.OpenComponent<CascadingValue<List<Silver.Models.Actions.MonacoSuggestionModel>>>(105);
                    entityBuilder.AddComponentParameter(106, "Name", "SuggestionVariables");
                    // Called inside the render fragment, so the suggestion list is rebuilt each
                    // time this part of the tree renders, and children receive a new list object.
                    entityBuilder.AddComponentParameter(107, "Value", GetSbeSuggestions());
                    entityBuilder.AddComponentParameter(108, "ChildContent", (RenderFragment)BuildMainGrid);
                    entityBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The inline style builds the CSS grid from the layout's column and row templates and the
        /// two gaps. ToolItems with IsRow true edits Columns and with false edits Rows, matching
        /// GridUpdated and DeleteGrid.
        /// </summary>
        private void BuildMainGrid(RenderTreeBuilder builder)
        {
            builder.OpenElement(109, "div");
            builder.AddAttribute(110, "class", "main-grid position-relative");
            builder.AddAttribute(111, "style", $"grid-template-columns:{GridEditState.GridLayout.GetColumnGridTemplate()}; grid-template-rows:{GridEditState.GridLayout.GetRowGridTemplate()}; row-gap:{GetRowGaps()} ; column-gap:{GetColumnGaps()} ;");
            if (!IsViewMode)
            {
                builder.OpenComponent<ToolItems>(112);
                builder.AddComponentParameter(113, "GridTemplates", GridEditState.GridLayout.Columns);
                builder.AddComponentParameter(114, "IsRow", true);
                builder.AddComponentParameter(115, "OnGridUpdate", EventCallback.Factory.Create<KeyValuePair<IGridTemplateModel, bool>>(this, gridModel => GridUpdated(true, gridModel)));
                builder.AddComponentParameter(116, "OnGridDelete", EventCallback.Factory.Create<int>(this, index => DeleteGrid(index, true)));
                // Deletion is offered only while more than one track exists, so this control
                // cannot empty a dimension.
                builder.AddComponentParameter(117, "IsDeleteAble", GridEditState.GridLayout.Columns.Count > 1);
                builder.CloseComponent();

                builder.OpenComponent<ToolItems>(119);
                builder.AddComponentParameter(120, "GridTemplates", GridEditState.GridLayout.Rows);
                builder.AddComponentParameter(121, "IsRow", false);
                builder.AddComponentParameter(122, "OnGridUpdate", EventCallback.Factory.Create<KeyValuePair<IGridTemplateModel, bool>>(this, gridModel => GridUpdated(false, gridModel)));
                builder.AddComponentParameter(123, "OnGridDelete", EventCallback.Factory.Create<int>(this, index => DeleteGrid(index, false)));
                builder.AddComponentParameter(124, "IsDeleteAble", GridEditState.GridLayout.Rows.Count > 1);
                builder.CloseComponent();
            }

            builder.OpenComponent<MeshCells>(125);
            builder.CloseComponent();

            foreach (var layoutItem in GridEditState.GridLayout.LayoutItems)
            {
                // Every item reuses sequence 126 and no key is set, so on re-render items are
                // matched to components by their position in the list.
                builder.OpenComponent<LayoutItemComponent>(126);
                builder.AddComponentParameter(127, "Layout", layoutItem);
                builder.AddComponentParameter(128, "OnDeleteLayoutItem", EventCallback.Factory.Create<IGridBaseLayoutItem>(this, DeleteLayoutItem));
                builder.AddComponentParameter(129, "BusinessEntityName", GridEditState.GridLayout.BusinessEntity);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Always part of the tree; newDashPopup decides whether it shows. VisibleChanged and
        /// OnClose both clear the flag, so closing with Escape or the close icon keeps it in step
        /// with the dialog.
        /// </summary>
        private void BuildSaveAsDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(131);
            builder.AddComponentParameter(132, "CloseOnEscape", true);
            builder.AddComponentParameter(133, "IsModal", true);
            builder.AddComponentParameter(134, "ShowCloseIcon", true);
            builder.AddComponentParameter(135, "Width", "500px");
            builder.AddComponentParameter(136, "Visible", newDashPopup);
            builder.AddComponentParameter(137, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => newDashPopup = value));
            builder.AddComponentParameter(138, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(139);
                dialogBuilder.AddComponentParameter(140, "Header", (RenderFragment)(headerBuilder =>
                    headerBuilder.AddMarkupContent(141, "<div>New Dashboard Name</div>")));
                dialogBuilder.AddComponentParameter(142, "Content", (RenderFragment)(contentBuilder =>
                {
                    if (!string.IsNullOrEmpty(newDashError))
                    {
                        contentBuilder.OpenElement(143, "div");
                        contentBuilder.AddAttribute(144, "class", "text-danger");
                        contentBuilder.AddContent(145, newDashError);
                        contentBuilder.CloseElement();
                    }
                    contentBuilder.OpenElement(146, "div");
                    contentBuilder.AddAttribute(147, "class", "d-flex w-100 align-items-center");
                    contentBuilder.AddMarkupContent(148, "<div class=\"w-25\">Name</div>");
                    contentBuilder.OpenElement(149, "div");
                    contentBuilder.AddAttribute(150, "class", "w-75");
                    contentBuilder.OpenComponent<SfTextBox>(151);
                    contentBuilder.AddComponentParameter(152, "Value", newDashName);
                    contentBuilder.AddComponentParameter(153, "ValueChanged", EventCallback.Factory.Create<string>(this, value => newDashName = value));
                    contentBuilder.AddComponentParameter(154, "ValueExpression", (Expression<Func<string>>)(() => newDashName));
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogEvents>(156);
                dialogBuilder.AddComponentParameter(157, "OnClose", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.BeforeCloseEventArgs>(this, () => newDashPopup = false));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogButtons>(159);
                dialogBuilder.AddComponentParameter(160, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<DialogButton>(161);
                    buttonsBuilder.AddComponentParameter(162, "IsPrimary", true);
                    // Save runs SaveAsClicked. On success that hides the dialog and navigates
                    // away; on failure the dialog stays open and shows newDashError.
                    buttonsBuilder.AddComponentParameter(163, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SaveAsClicked));
                    buttonsBuilder.AddComponentParameter(164, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(165, "Save")));
                    buttonsBuilder.CloseComponent();

                    buttonsBuilder.OpenComponent<DialogButton>(167);
                    // Cancel only hides the dialog. The typed name and any error remain until the
                    // next parameter set resets the name.
                    buttonsBuilder.AddComponentParameter(168, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => newDashPopup = false));
                    buttonsBuilder.AddComponentParameter(169, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(170, "Cancel")));
                    buttonsBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
        #endregion
    }
}
