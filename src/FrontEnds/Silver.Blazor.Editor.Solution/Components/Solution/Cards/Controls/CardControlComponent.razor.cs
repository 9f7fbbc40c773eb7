/*
 * Renders one card control in the card editor. The output is a hover marker, then a clickable and
 * draggable wrapper whose body depends on the control's concrete type, then a right-click menu
 * aimed at that wrapper's id, an optional positioning dialog, and a trailing marker. Clicking the
 * wrapper or opening its menu makes the control the edit card in the injected card editor service,
 * and dragging stores it as that service's dragged item. Menu choices either edit the parent or
 * grandparent container's Controls list directly or hand copy, cut and paste to the service.
 * OnInitialized subscribes to the service's selection events and to the control's change tracker
 * so the component re-renders when its own control is selected, deselected or modified, and
 * Dispose detaches those handlers.
 */
namespace Silver.Blazor.Editor.Components.Solution.Cards.Controls
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Silver.Services.EditorServices;
    using Syncfusion.Blazor.Navigations;
    using System.Collections.Generic;
    using Silver.Models.Template;
    using Microsoft.AspNetCore.Components.Web;
    using Silver.Blazor.Components.CardViews;
    using Silver.Blazor.Editor.Components.Solution.Cards.Containers;
    using Silver.Blazor.Editor.Components.Solution.Cards.Utils;
    using Syncfusion.Blazor.Popups;
    using global::Silver.Models.EditModel;
    using Silver.Models.EditModel.BusinessEntity;

    public class CardControlComponent : SilverSolutionComponentBase, IDisposable
    {
        /// <summary>
        /// Shared editor state read and written here: the current edit card, the dragged item and
        /// the clipboard item.
        /// </summary>
        [Inject] private ICardEditorService cardES { get; set; }

        #region Public Parameters

        /// <summary>
        /// Card control
        /// </summary>
        [Parameter] public ICardControl Control { get; set; }
        /// <summary>
        /// Card controls parent card container
        /// </summary>
        [Parameter] public ICardContainer ParentContainer { get; set; }
        /// <summary>
        /// Card controls parents parent card container ... The Card Container that contains the card control ParentContainer
        /// </summary>
        [Parameter] public ICardContainer GrandParent { get; set; }
        /// <summary>
        /// Raised when a control type is selected
        /// </summary>
        [Parameter] public EventCallback<ICardControl> OnTypeSelect { get; set; }

        /// <summary>
        /// When the CardControl is the last card control in a card container.
        /// </summary>
        [Parameter] public bool IsLastItem { get; set; } = false;

        /// <summary>
        /// Set by the parent; drives the visibility of the leading marker always, and of the
        /// trailing marker together with IsLastItem.
        /// </summary>
        [Parameter] public bool IsMouseOverParent { get; set; } = false;

        #endregion

        #region Styling

        /// <summary>
        /// Turned on by the "Position" menu item and off by either dialog close path; the
        /// positioning dialog is rendered only while this is true.
        /// </summary>
        private bool showPosition = false;

        #endregion

        /// <summary>
        /// Kept so the same tracker's Changed handler can be removed when the control is re-tracked
        /// or the component is disposed.
        /// </summary>
        private IChangeTracker tracker;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // With no control, nothing is rendered at all, including the context menu and dialog.
            if (Control == null)
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", IsMouseOverParent ? "visible" : "invisible");
            builder.AddMarkupContent(2, "<i class=\"fas fa-caret-square-down\"></i>");
            builder.CloseElement();

            builder.OpenElement(3, "div");
            // CardEditButtons gets full height, and the control whose id matches the service's
            // edit card gets the pulsing border; with no edit card selected the null-conditional
            // yields null, so no border is added.
            builder.AddAttribute(4, "class", "position-relative "
                + (Control is CardEditButtons ? "h-100" : "")
                + " "
                + (Control.ControlId == cardES.EditCard?.ControlId ? "puls-border" : ""));
            builder.AddAttribute(5, "id", Control.ControlId);
            // Stopping propagation keeps a click on a nested control from also reaching click
            // handlers on enclosing elements, so only the innermost control becomes the edit card.
            builder.AddEventStopPropagationAttribute(6, "onclick", true);
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => cardES.SelectEditCard(Control)));
            builder.AddEventStopPropagationAttribute(8, "onmouseover", true);
            builder.AddEventStopPropagationAttribute(9, "onmouseout", true);
            builder.AddAttribute(10, "draggable", "true");
            // Drag start only records this control as the service's DraggedItem; propagation is
            // stopped so enclosing draggable elements do not overwrite it.
            builder.AddAttribute(11, "ondragstart", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, () => cardES.DraggedItem = Control));
            builder.AddEventStopPropagationAttribute(12, "ondragstart", true);
            // Keys the wrapper by the control instance so the diff keeps each wrapper attached to
            // its control when siblings are reordered.
            builder.SetKey(Control);

            // The first matching type wins, so a control matching none of these tests renders an
            // empty wrapper.
            if (Control is CardSelector)
            {
                builder.OpenComponent<CardSelectorComponent>(13);
                // The selector's choice is passed straight up to OnTypeSelect rather than handled
                // here.
                builder.AddComponentParameter(14, "OnControlSelect", EventCallback.Factory.Create<ICardControl>(this, x => OnTypeSelect.InvokeAsync(x)));
                builder.CloseComponent();
            }
            else if (Control is BepCard card)
            {
                // A BepCard without a property name shows a placeholder prompt instead.
                if (card.PropertyName != null)
                {
                    builder.OpenElement(15, "span");
                    builder.AddContent(16, card.PropertyName);
                    builder.CloseElement();
                }
                else
                {
                    builder.AddMarkupContent(17, "<span>Select property</span>");
                }
            }
            else if (Control is CardButton cardButton)
            {
                builder.OpenComponent<CardButtonComponent>(18);
                builder.AddComponentParameter(19, "CardButton", cardButton);
                builder.CloseComponent();
            }
            else if (Control is SubControllerCard subCtl)
            {
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "h-100 w-100 d-flex align-items-center justify-content-center");
                builder.OpenElement(22, "div");
                builder.AddMarkupContent(23, "Sub Controller ");
                builder.AddContent(24, subCtl.SubControllerName);
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (Control is CardEditButtons ecc)
            {
                builder.OpenComponent<CardActionButtonsComponent>(25);
                builder.AddComponentParameter(26, "CardEditButtons", ecc);
                builder.CloseComponent();
            }
            else if (Control is PictureCard)
            {
                builder.AddMarkupContent(27, "<span>Image</span>");
            }
            else if (Control is TextCard txt)
            {
                builder.OpenComponent<CardTextView>(28);
                builder.AddComponentParameter(29, "IsEditorMode", true);
                builder.AddComponentParameter(30, "TextCard", txt);
                builder.CloseComponent();
            }
            else if (Control is IconCard icon)
            {
                builder.OpenComponent<CardIconView>(31);
                builder.AddComponentParameter(32, "IsEditorMode", true);
                builder.AddComponentParameter(33, "IconCard", icon);
                builder.CloseComponent();
            }
            else if (Control is LinkedListCard)
            {
                builder.AddMarkupContent(34, "<div>Linked List</div>");
            }
            else if (Control is VideoCard)
            {
                builder.AddMarkupContent(35, "<div>Video Card</div>");
            }
            else if (Control is AudioCard)
            {
                builder.AddMarkupContent(36, "<div>Audio Card</div>");
            }
            else if (Control is RatingCard)
            {
                builder.AddMarkupContent(37, "<div>Rating</div>");
            }

            // Closes the wrapper opened before the type switch.
            builder.CloseElement();

            builder.OpenComponent<SfContextMenu<MenuItem>>(38);
            // The menu targets the wrapper through its id, so it opens when that wrapper is
            // right-clicked.
            builder.AddComponentParameter(39, "Target", $"#{Control.ControlId}");
            // Items are rebuilt on every render, so paste entries appear only after a render that
            // happens once the clipboard is filled.
            builder.AddComponentParameter(40, "Items", GetMenuItems());
            builder.AddAttribute(41, "ChildContent", (RenderFragment)(menuBuilder =>
            {
                menuBuilder.OpenComponent<MenuEvents<MenuItem>>(42);
                menuBuilder.AddComponentParameter(43, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs<MenuItem>>(this, selectedHandler));
                // Opening the menu also selects this control, so the highlighted card is the one
                // the chosen action applies to.
                menuBuilder.AddComponentParameter(44, "OnOpen", EventCallback.Factory.Create<BeforeOpenCloseMenuEventArgs<MenuItem>>(this, () => cardES.SelectEditCard(Control)));
                menuBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // The dialog needs both the flag and a control that implements IUiStyle; for other
            // controls "Position" has no visible effect.
            if (showPosition && Control is IUiStyle styler)
            {
                builder.OpenComponent<SfDialog>(45);
                builder.AddComponentParameter(46, "Width", "auto");
                builder.AddComponentParameter(47, "AllowDragging", true);
                builder.AddComponentParameter(48, "IsModal", true);
                builder.AddComponentParameter(49, "CloseOnEscape", true);
                builder.AddComponentParameter(50, "ShowCloseIcon", true);
                builder.AddAttribute(51, "ChildContent", (RenderFragment)(dialogBuilder =>
                {
                    dialogBuilder.OpenComponent<DialogTemplates>(52);
                    dialogBuilder.AddAttribute(53, "Content", (RenderFragment)(contentBuilder =>
                    {
                        contentBuilder.OpenComponent<FlexBoxPositioningComponent>(54);
                        contentBuilder.AddComponentParameter(55, "Style", styler.Style);
                        contentBuilder.CloseComponent();
                    }));
                    dialogBuilder.CloseComponent();

                    dialogBuilder.OpenComponent<DialogEvents>(56);
                    // Both close paths clear the flag so the dialog is not rendered again on the
                    // next render.
                    dialogBuilder.AddComponentParameter(57, "OnClose", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.BeforeCloseEventArgs>(this, () => showPosition = false));
                    dialogBuilder.AddComponentParameter(58, "OnOverlayModalClick", EventCallback.Factory.Create<OverlayModalClickEventArgs>(this, () => showPosition = false));
                    dialogBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenElement(59, "div");
            // The trailing marker appears only after the last control of the container, and only
            // while the mouse is over the parent.
            builder.AddAttribute(60, "class", IsLastItem && IsMouseOverParent ? "visible" : "invisible");
            builder.AddMarkupContent(61, "<i class=\"fas fa-caret-square-down\"></i>");
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the menu in a fixed order; for example, CardEditButtons with a filled clipboard
        /// in a one-control container yields seven top-level items: Change direction, Position,
        /// Copy, Cut, the paste group with After, Replace and Before, Remove Control, and Remove
        /// Container.
        /// </summary>
        public List<MenuItem> GetMenuItems()
        {
            List<MenuItem> items = new List<MenuItem>();
            if (Control is CardEditButtons)
            {
                items.Add(new MenuItem() { Id = "ToggleDirection", Text = "Change direction" });
                items.Add(new MenuItem() { Id = "Position", Text = "Position" });
            }

            items.Add(new MenuItem() { IconCss = "fas fa-copy fa-xs", Id = "Copy", Text = "Copy" });
            items.Add(new MenuItem() { IconCss = "fas fa-cut fa-xs", Id = "Cut", Text = "Cut" });

            if (cardES.ClipboardItem != null)
            {
                // The group item carries no Id or Text; only its three children have ids that
                // selectedHandler recognizes.
                var pasteMenuItem = new MenuItem()
                {
                    Items = new List<MenuItem>()
                };

                pasteMenuItem.Items.Add(new MenuItem()
                {
                    IconCss = "fas fa-paste fa-xs",
                    Id = "Paste",
                    Text = "Paste after"
                });
                pasteMenuItem.Items.Add(new MenuItem()
                {
                    IconCss = "fas fa-paste fa-xs",
                    Id = "PasteReplace",
                    Text = "Replace"
                });
                pasteMenuItem.Items.Add(new MenuItem()
                {
                    IconCss = "fas fa-paste fa-xs",
                    Id = "PasteBefore",
                    Text = "Before"
                });
                items.Add(pasteMenuItem);
            }

            items.Add(new MenuItem()
            {
                IconCss = "fas fa-trash-alt fa-xs",
                Id = "RemoveControl",
                Text = "Remove Control"
            });

            // Remove Container is offered only when this is the container's sole control (or the
            // list is empty); ParentContainer must be non-null here.
            if (ParentContainer.Controls.Count < 2)
            {
                items.Add(new MenuItem()
                {
                    IconCss = "fas fa-trash-alt fa-xs",
                    Id = "RemoveContainerControl",
                    Text = "Remove Container"
                });
            }

            return items;
        }

        protected override void OnInitialized()
        {
            // Both events reuse the handler name; overload resolution picks the string or Guid
            // overload to match each event's delegate type.
            cardES.OnEditCardControlSelect += OnEditCardDeselect;
            cardES.OnEditCardDeselect += OnEditCardDeselect;

            if (Control is BaseEditModel model)
            {
                // On first initialization tracker is still null, so this only runs if a tracker
                // was already attached.
                if (tracker != null)
                {
                    tracker.Changed -= StateHasChanged;
                }

                tracker = model.ChangeTracker;
                // Any change on the edit model triggers a re-render of this component.
                tracker.Changed += StateHasChanged;
            }
        }

        private void OnEditCardDeselect(string id)
        {
            // Ids are compared as strings, so only events for this control re-render it;
            // InvokeAsync is used because the service may raise the event outside the renderer's
            // context.
            if (id == Control?.ControlId.ToString())
            {
                InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Converts the Guid form of the event to the string comparison above.
        /// </summary>
        private void OnEditCardDeselect(Guid id)
        {
            OnEditCardDeselect(id.ToString());
        }

        /// <summary>
        /// Dispatches on the menu item's Id; most branches return after acting, while RemoveControl
        /// falls through the remaining checks, none of which match its id.
        /// </summary>
        private async Task selectedHandler(MenuEventArgs<MenuItem> args)
        {
            if (args.Item.Id == "RemoveControl")
            {
                ParentContainer.Controls.Remove(Control);
            }

            if (args.Item.Id == "RemoveContainerControl")
            {
                // Removes the whole parent container, and this control with it, from the
                // grandparent; GrandParent must be set for this item.
                GrandParent.Controls.Remove(ParentContainer);
                return;
            }

            if (args.Item.Id == "Copy")
            {
                cardES.CopyItem(Control, ParentContainer);

                return;
            }

            if (args.Item.Id == "Cut")
            {
                cardES.CutItem(Control, ParentContainer);

                return;
            }

            if (args.Item.Id == "ToggleDirection")
            {
                if (Control is IUiStyle styler)
                {
                    // Flips between "h" and "v"; any other value, null included, becomes "h".
                    styler.Style.Direction = styler.Style.Direction == "h" ? "v" : "h";
                }

                return;
            }

            if (args.Item.Id == "Position")
            {
                // Only sets the flag; the dialog appears on the render that follows the event.
                showPosition = true;
                return;
            }

            // The substring test catches all three paste ids, and the exact comparisons choose
            // After, Before or Replace; this is the only branch that requests a re-render
            // explicitly.
            if (args.Item.Id.Contains("Paste"))
            {
                if (args.Item.Id == "Paste")
                {
                    cardES.Paste(Control, ParentContainer, CardPasteTypes.After);
                }
                else if (args.Item.Id == "PasteBefore")
                {
                    cardES.Paste(Control, ParentContainer, CardPasteTypes.Before);
                }
                else if (args.Item.Id == "PasteReplace")
                {
                    cardES.Paste(Control, ParentContainer, CardPasteTypes.Replace);
                }

                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Removing the handlers stops the tracker and the editor service from calling
        /// StateHasChanged on a disposed component.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (tracker != null)
            {
                tracker.Changed -= StateHasChanged;
            }
            cardES.OnEditCardControlSelect -= OnEditCardDeselect;
            cardES.OnEditCardDeselect -= OnEditCardDeselect;
        }
    }
}
