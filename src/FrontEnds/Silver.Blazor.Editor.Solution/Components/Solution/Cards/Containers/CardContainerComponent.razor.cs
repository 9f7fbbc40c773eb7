/*
 * Renders one editable card container and runs its context menu, drag-and-drop and removal. The
 * parent passes in Container and ParentContainer, and RootContainer cascades down the tree.
 * OnParametersSet links the component to the container's change tracker so edits re-render it.
 * OnInitialized subscribes to editor-service selection events, and Dispose detaches them.
 * GetMenuItems builds the menu, and selectedHandler acts on the chosen item's Id, either changing
 * Container.Controls directly or calling the shared ICardEditorService for clipboard and move
 * operations. Dragging keeps its state on that service: DragStart records the item, and Dropped,
 * DropBefore or CancelDrag clear or consume it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Components.Solution.Cards.Controls;
using Silver.Blazor.Editor.Components.Solution.Cards.Utils;
using Silver.Models.Template;
using Silver.Services;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Containers;

public partial class CardContainerComponent : SilverSolutionComponentBase, IDisposable

{
    [Inject] private SfDialogService DialogService { get; set; }
    [Inject] private ICardEditorService cardES { get; set; }

    [Parameter]
    public ICardContainer Container { get; set; }

    [Parameter]
    public bool CanDelete { get; set; } = true;

    [Parameter]
    public bool IsLastItem { get; set; } = false;

    [Parameter]
    public bool IsMouseOverParent { get; set; } = false;

    [Parameter]
    public ICardContainer ParentContainer { get; set; }
    [CascadingParameter(Name = "RootContainer")]

    public ICardContainer RootContainer { get; set; }

    [CascadingParameter(Name = "AllowLink")]
    public bool AllowLink { get; set; } = true;

    [Parameter]
    public EventCallback OnRemove { get; set; }

    private bool editContainerPlaceHolder;
    /// <summary>
    /// Tracker that currently holds the StateHasChanged subscription, kept so the handler can be
    /// removed when Container changes.
    /// </summary>
    private IChangeTracker tracker;
    /// <summary>
    /// Stored as the text "true" or "false"; DragStart only starts a drag when it is exactly
    /// "true".
    /// </summary>
    private string isDraggable;
    /// <summary>
    /// Set by the Position menu item.
    /// </summary>
    private bool showPosition = false;

    private bool isMouseOver = false;
    private bool isDragOverBefore = false;
    /// <summary>
    /// Cleared on drop and on cancelled drag.
    /// </summary>
    private bool isDragOver = false;

    void IDisposable.Dispose()
    {
        tracker.Changed -= StateHasChanged;
        cardES.OnEditCardControlSelect -= OnEditCardDeselect;
        cardES.OnEditCardDeselect -= OnEditCardDeselect;
    }

    /// <summary>
    /// Runs on every parameter update, so the previous tracker is unsubscribed first; otherwise
    /// handlers would pile up or an old container would keep triggering renders.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (tracker != null)
        {
            tracker.Changed -= StateHasChanged;
        }

        if (Container is BaseEditModel bem)
        {
            tracker = bem.ChangeTracker;
            tracker.Changed += StateHasChanged;
        }

        // Children of a splitter, and tab containers themselves, cannot be dragged.
        if (ParentContainer is SplitterContainer || Container is TabContainer)
        {
            isDraggable = "false";
        }
        else
        {
            isDraggable = "true";
        }
    }

    protected override void OnInitialized()
    {
        // Both events use the same method name, and C# picks the overload (string or Guid) that
        // matches each event's delegate type.
        cardES.OnEditCardControlSelect += OnEditCardDeselect;
        cardES.OnEditCardDeselect += OnEditCardDeselect;
    }

    /// <summary>
    /// Re-renders only when the event names this container's ControlId; InvokeAsync marshals the
    /// render onto the component's dispatcher.
    /// </summary>
    private void OnEditCardDeselect(string id)
    {
        if (id == (Container as ICardContainer)?.ControlId.ToString())
        {
           InvokeAsync(StateHasChanged);
        }
    }
    /// <summary>
    /// Converts the Guid to text so it can be compared with ControlId.
    /// </summary>
    private void OnEditCardDeselect(Guid id)
    {
        OnEditCardDeselect(id.ToString());
    }

    /// <summary>
    /// Chooses the action from the clicked item's Id, mostly by substring, so branch order matters.
    /// For example, "AddContainer3" leaves "3" and adds three containers. "AddSplitterV" is caught
    /// by the AddSplitter branch, and because it is not exactly "AddSplitter" the new splitter is
    /// horizontal. All four paste Ids share the Paste branch.
    /// </summary>
    private async Task selectedHandler(MenuEventArgs<MenuItem> args)
    {
        if (args.Item.Id.Contains("AddContainer"))
        {
            var str1 = args.Item.Id.Replace("AddContainer", "");
            if (int.TryParse(str1, out var num1))
                AddContainer(num1);
            str1 = null;
        }

        else if (args.Item.Id.Contains("AddSplitter"))
        {
            var splitterContainer = new SplitterContainer(true);
            splitterContainer.IsHorizontal = args.Item.Id != "AddSplitter";
            Container.Controls.Add(splitterContainer);
            splitterContainer = null;
        }
        else if (args.Item.Id.Contains("AddTabs"))
        {
            var tabsContainer = new TabsContainer(true);

            Container.Controls.Add(tabsContainer);
            tabsContainer = null;
        }

        else if (args.Item.Id.Contains("AddControl"))
        {
            var str2 = args.Item.Id.Replace("AddControl", "");
            if (int.TryParse(str2, out var num2))
                AddControl(num2);
            str2 = null;
        }
        else if (args.Item.Id == "ToggleDirection")
        {
            // Any value other than "h", including null, becomes "h".
            Container.Style.Direction = Container.Style.Direction == "h" ? "v" : "h";
          
        }
        else if (args.Item.Id == "Position")
        {
            showPosition = true;
         }
        else if (args.Item.Id == "Copy")
        {
            cardES.CopyItem(Container, ParentContainer);
        }
        else if (args.Item.Id == "Cut")
        {
            cardES.CutItem(Container, ParentContainer);
        }
        else if (args.Item.Id.Contains("Paste"))
        {
            if (args.Item.Id == "Paste")
            {
                cardES.Paste(Container, ParentContainer, CardPasteTypes.Child);

            }
            else if (args.Item.Id == "PasteBefore")
            {
                cardES.Paste(Container, ParentContainer, CardPasteTypes.Before);

            }
            else if (args.Item.Id == "PasteAfter")
            {
                cardES.Paste(Container, ParentContainer, CardPasteTypes.After);

            }
            else if (args.Item.Id == "PasteReplace")
            {
                cardES.Paste(Container, ParentContainer, CardPasteTypes.Replace);

            }
            await InvokeAsync(StateHasChanged);
              
        }
        else if (args.Item.Id == "Remove")
            await Remove();
    }

    /// <summary>
    /// Direction and Position are always in the menu. Copy, cut and paste are left out for children
    /// of a splitter, and paste appears only when the service clipboard holds an item and this
    /// container allows paste. The "Add Control" parent Id is "AddControl1", so clicking it adds
    /// one control, and its submenu adds 2, 3 or 4.
    /// </summary>
    public List<MenuItem> GetMenuItems()
    {

        var menuItems = new List<MenuItem>
        {
            new MenuItem() { Id = "ToggleDirection", Text = "Change direction" },
            new MenuItem() { Id = "Position", Text = "Position" }
        };

        if (ParentContainer is not SplitterContainer)
        {
            menuItems.Add(new MenuItem() { IconCss = "fas fa-copy fa-xs", Id = "Copy", Text = "Copy" });
            menuItems.Add(new MenuItem() { IconCss = "fas fa-cut fa-xs", Id = "Cut", Text = "Cut" });
       
            if (cardES.ClipboardItem != null && Container.AllowPaste)
            {
                var pasteItem = new MenuItem() { IconCss = "fas fa-paste fa-xs", Id = "Paste", Text = "Paste", Items = new List<MenuItem>() };
                pasteItem.Items.Add(new MenuItem() { IconCss = "fas fa-paste fa-xs", Id = "PasteReplace", Text = "Replace"});
                pasteItem.Items.Add(new MenuItem() { IconCss = "fas fa-paste fa-xs", Id = "PasteAfter", Text = "After" });
                pasteItem.Items.Add(new MenuItem() { IconCss = "fas fa-paste fa-xs", Id = "PasteBefore", Text = "Before" });
                menuItems.Add(pasteItem);

            }
        }

        var AddControl = new MenuItem() { IconCss = "fas fa-home fa-xs", Id = "AddControl1", Text = "Add Control", Items = new List<MenuItem>() };

        for (var i = 2; i < 5; i++)
        {
            AddControl.Items.Add(new MenuItem() { IconCss = "fas fa-home fa-xs", Id = $"AddControl{i}", Text = $"{i} x" });
        }
        menuItems.Add(AddControl);

        var AddContainer = new MenuItem() { IconCss = "fas fa-box-open fa-xs", Id = "AddContainer1", Text = "Add Container", Items = new List<MenuItem>() };
        AddContainer.Items.Add(new MenuItem() { IconCss = "far fa-columns fa-xs", Id = "AddTabs", Text = "Tabs" });
        AddContainer.Items.Add(new MenuItem() { IconCss = "far fa-columns fa-xs", Id = "AddSplitterV", Text = "Splitter Vertical" });
        AddContainer.Items.Add(new MenuItem() { IconCss = "far fa-columns fa-xs", Id = "AddSplitter", Text = "Splitter" });

        menuItems.Add(AddContainer);

        if (CanDelete)
        {
            menuItems.Add(new MenuItem() { IconCss = "fas fa-trash-alt fa-xs", Id = "Remove", Text = "Remove" });
         }

        return menuItems;
    }
    /// <summary>
    /// Creates the list on first use, then appends amount empty BeContainer children; amount comes
    /// from the parsed menu Id.
    /// </summary>
    private void AddContainer(int amount)
    {
        if (Container.Controls == null)
        {
            Container.Controls = new ();
        }

        for (var i = 0; i < amount; i++)
        {
            Container.Controls.Add(new BeContainer());
        }
    }
    /// <summary>
    /// Same as AddContainer, but appends CardSelector placeholders.
    /// </summary>
    private void AddControl(int amount)
    {
        if (Container.Controls == null)
        {
            Container.Controls = new();
        }

        for (var i = 0; i < amount; i++)
        {
            Container.Controls.Add(new CardSelector());
        }
    }

    /// <summary>
    /// control must already be in Container.Controls; newControl takes its exact index, so sibling
    /// order is unchanged.
    /// </summary>
    public void Replace(ICardControl control, ICardControl newControl)
    {
        var currentIndex = Container.Controls.IndexOf(control);
        Container.Controls[currentIndex] = newControl;
     }

    /// <summary>
    /// The service performs the move using the root as the search scope for the dragged item.
    /// </summary>
    private async Task DropBefore(DragEventArgs args)
    {
        cardES.MoveBefore(RootContainer, Container, cardES.DraggedItem);
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Asks for confirmation only when there are children; with an empty or null list the container
    /// is removed right away. OnRemove is started without being awaited.
    /// </summary>
    private async Task Remove()
    {
        if (Container.Controls?.Count > 0)
        {
            var result = await DialogService.ConfirmAsync("Container Childeren will also be removed", null, new DialogOptions() { PrimaryButtonOptions = new DialogButtonOptions() { Content = "Remove Anyway" } });
            if (!result) { return; }
        }
        ParentContainer.Controls.Remove(Container);
        _ = OnRemove.InvokeAsync();
    }

    /// <summary>
    /// AllowDrop was switched off for the dragged subtree in DragStart, so an item cannot be
    /// dropped into itself or its descendants. Clearing DraggedItem ends the drag.
    /// </summary>
    private async Task Dropped(DragEventArgs args)
    {
        isDragOver = false;
        if (Container.AllowDrop)
        {
            cardES.MoveControl(RootContainer, Container, cardES.DraggedItem);
            cardES.DraggedItem = null;
            await InvokeAsync(StateHasChanged);
        }
    }

    /// <summary>
    /// The root container is never dragged.
    /// </summary>
    private async Task DragStart(DragEventArgs args)
    {
        if (isDraggable == "true" && Container != RootContainer)
        {
            cardES.DraggedItem = Container;
            cardES.SetAllowDropDeep(Container, false);
        }
    }
    /// <summary>
    /// Re-enables dropping for the whole tree from the root, undoing the subtree switch made in
    /// DragStart.
    /// </summary>
    private async Task CancelDrag()
    {
        cardES.DraggedItem = null;
        cardES.SetAllowDropDeep(RootContainer, true);

        isDragOver = false;

    }




}
