/*
 * Renders a splitter container card as a draggable, selectable Syncfusion splitter whose two panes
 * each host a card container for one side of the splitter. Parameters supply the model:
 * OnParametersSet takes the two sides from its first two controls, and rendering captures the pane
 * components and copies each side's stored min, size and max onto them. When a resize finishes,
 * the new pane sizes are written back to the sides as percentages. The component listens for
 * deselection events from the card editor service so that it can re-render and drop its selected
 * styling, and it detaches that listener on disposal.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Models.Template;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.Layouts;
using System;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Containers;

public class CardSplitterContainerComponent : SilverSolutionComponentBase, IDisposable
{
    [Parameter] public SplitterContainer SplitterContainer { get; set; } = null!;
    [Parameter] public ICardContainer? ParentContainer { get; set; }
    /// <summary>
    /// Any change of this injected instance is picked up by SubscribeToCardEditorService, which
    /// moves the event handler to the new instance.
    /// </summary>
    [Inject] ICardEditorService cardEs { get; set; } = null!;
    public SplitterSideContainer SideA { get; set; } = null!;
    public SplitterSideContainer SideB { get; set; } = null!;

    /// <summary>
    /// Set by the reference capture in RenderPane during rendering, so this stays null until the
    /// first render has completed.
    /// </summary>
    public SplitterPane? SideAPane;
    public SplitterPane? SideBPane;

    /// <summary>
    /// Records which service instance currently holds the OnEditCardDeselect handler, so the
    /// handler is attached only once and can be detached from that same instance.
    /// </summary>
    ICardEditorService? subscribedCardEditorService;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", SplitterContainer.Style.GetStyleString(true));
        // Propagation is stopped so that clicking a nested splitter selects only the innermost
        // one, not its enclosing containers as well.
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => cardEs.SelectEditCard(SplitterContainer)));
        builder.AddEventStopPropagationAttribute(3, "onclick", true);
        builder.AddAttribute(4, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, DragStart));
        builder.AddEventStopPropagationAttribute(4, "ondragstart", true);
        builder.AddAttribute(5, "draggable", "true");

        builder.OpenComponent<SfSplitter>(6);
        builder.AddComponentParameter(7, "ID", SplitterContainer.ControlId.ToString());
        builder.AddComponentParameter(8, "CssClass", GetSplitterClass());
        builder.AddComponentParameter(9, "Width", "100%");
        builder.AddComponentParameter(10, "Height", "100%");
        builder.AddComponentParameter(11, "Orientation", SplitterContainer.IsHorizontal ? Orientation.Horizontal : Orientation.Vertical);
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(splitterBuilder =>
        {
            splitterBuilder.OpenComponent<SplitterEvents>(13);
            splitterBuilder.AddComponentParameter(14, "OnResizeStop", EventCallback.Factory.Create<ResizingEventArgs>(this, SetResizedPanes));
            splitterBuilder.CloseComponent();

            splitterBuilder.OpenComponent<SplitterPanes>(15);
            splitterBuilder.AddAttribute(16, "ChildContent", (RenderFragment)(panesBuilder =>
            {
                // Each pane sits in its own region, which lets RenderPane restart its sequence
                // numbers at 0 for both sides.
                panesBuilder.OpenRegion(17);
                RenderPane(panesBuilder, SideA, pane => FillWithStyles(SideAPane = pane, SideA));
                panesBuilder.CloseRegion();

                panesBuilder.OpenRegion(18);
                RenderPane(panesBuilder, SideB, pane => FillWithStyles(SideBPane = pane, SideB));
                panesBuilder.CloseRegion();
            }));
            splitterBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderPane(RenderTreeBuilder builder, SplitterSideContainer side, Action<SplitterPane> capturePane)
    {
        builder.OpenComponent<SplitterPane>(0);
        builder.AddComponentParameter(1, "Collapsible", side.Collapsable);
        builder.AddComponentParameter(2, "Resizable", side.Resizable);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(paneBuilder =>
        {
            paneBuilder.OpenComponent<CardContainerComponent>(4);
            paneBuilder.AddComponentParameter(5, "Container", (ICardContainer)side);
            paneBuilder.AddComponentParameter(6, "ParentContainer", (ICardContainer)SplitterContainer);
            paneBuilder.AddComponentParameter(7, "CanDelete", false);
            paneBuilder.CloseComponent();
        }));
        // Each render hands the captured pane to FillWithStyles, which applies the side's stored
        // sizes straight to the component instance.
        builder.AddComponentReferenceCapture(8, value => capturePane((SplitterPane)value));
        builder.CloseComponent();
    }

    protected override void OnInitialized()
    {
        SubscribeToCardEditorService();
    }

    void SubscribeToCardEditorService()
    {
        // Because this runs on every parameter pass, the guard keeps the same handler from being
        // added repeatedly.
        if (subscribedCardEditorService == cardEs)
            return;

        if (subscribedCardEditorService != null)
            subscribedCardEditorService.OnEditCardDeselect -= OnEditCardDeselect;

        subscribedCardEditorService = cardEs;

        if (subscribedCardEditorService != null)
            subscribedCardEditorService.OnEditCardDeselect += OnEditCardDeselect;
    }

    /// <summary>
    /// The incoming id is compared with the string form of ControlId, and events for other cards
    /// are ignored. InvokeAsync moves the re-render onto the renderer's context, so the update
    /// still works when the event is raised from elsewhere.
    /// </summary>
    void OnEditCardDeselect(string id)
    {
        if (id == SplitterContainer.ControlId.ToString())
        {
            System.Console.WriteLine("Splitter Deselected");
            InvokeAsync(StateHasChanged);
        }
    }

    /// <summary>
    /// Detaches from the service so that the service's event stops referencing this disposed
    /// component.
    /// </summary>
    public void Dispose()
    {
        if (subscribedCardEditorService == null)
            return;

        subscribedCardEditorService.OnEditCardDeselect -= OnEditCardDeselect;
        subscribedCardEditorService = null;
    }

    protected override void OnParametersSet()
    {
        SubscribeToCardEditorService();
        // The splitter model is expected to hold its two sides as the first two controls, in A
        // then B order.
        SideA = SplitterContainer.Controls[0] as SplitterSideContainer;
        SideB = SplitterContainer.Controls[1] as SplitterSideContainer;

        // The pane references are captured during rendering, so they are still null on the first
        // parameter pass; the capture itself gives the new panes their stored sizes.
        if (SideAPane != null)
            FillWithStyles(SideAPane, SideA);

        if (SideBPane != null)
            FillWithStyles(SideBPane, SideB);
    }

    private void DragStart()
    {
        // The card editor service records this splitter as the item being dragged, so drop targets
        // elsewhere can read it from there.
        cardEs.DraggedItem = SplitterContainer;
        // As for any container, the dragged subtree refuses drops so it cannot move into itself.
        cardEs.SetAllowDropDeep(SplitterContainer, false);
    }

    private string GetSplitterClass()
    {
        string classString = "card-splitter";
        // When there is no edit card, the comparison is false and the splitter keeps only the base
        // class.
        if (SplitterContainer.ControlId == cardEs.EditCard?.ControlId)
        {
            classString += " selected";
        }
        return classString;
    }

    private void FillWithStyles(SplitterPane pane, SplitterSideContainer side)
    {
        // A size without an active value is not written, so the pane keeps whatever value it
        // already had for that property.
        if (side.Min.HasActiveSize)
        {
            pane.Min = side.Min.GetStyleValueString();
        }
        if (side.Size.HasActiveSize)
        {
            pane.Size = side.Size.GetStyleValueString();
        }
        if (side.Max.HasActiveSize)
        {
            pane.Max = side.Max.GetStyleValueString();
        }
    }

    /// <summary>
    /// For example, pane sizes of 300 and 100 give a total of 400, so side A gets 75% and side B
    /// gets 25%. Side B is taken as the complement, so the two sides always sum to exactly 100. If
    /// both sizes are zero, the decimal division throws.
    /// </summary>
    private void SetResizedPanes(ResizingEventArgs arg)
    {
        decimal a = (decimal)arg.PaneSize[0];
        decimal b = (decimal)arg.PaneSize[1];
        decimal totalPaneSize = a + b;

        Sizing parentSize = SplitterContainer.IsHorizontal ? SplitterContainer.Style.Height : SplitterContainer.Style.Width;

        decimal paneAPercent = 100 * a / totalPaneSize;
        decimal paneBPercent = 100 - paneAPercent;

        SideA.Size.Value = paneAPercent;
        SideA.Size.Type = "%";

        SideB.Size.Value = paneBPercent;
        SideB.Size.Type = "%";
    }
}
