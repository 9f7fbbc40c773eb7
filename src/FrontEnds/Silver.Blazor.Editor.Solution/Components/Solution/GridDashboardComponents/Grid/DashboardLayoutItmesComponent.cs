/*
 * Builds the dashboard editor's palette: a toolbar whose buttons forward clicks to the parent's
 * save, save-as and cancel callbacks, a search box, and labelled groups of draggable tiles, one
 * GridLayoutItem per item type. The search text lives in searchItem. The box's ValueChanged
 * callback writes it, and it is cascaded to every tile, which hides itself when its label does not
 * contain it. IsUserDashboard chooses which of two fixed palettes is rendered. GridTextItem and
 * GridEmbeddedItem appear in both palettes, while the remaining tile types differ. Saving is left
 * to the parent and dragging to each tile; this component only lays them out.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Data;
using Silver.Models.Dashboard.Grid;
using System;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid {
    /// <summary>
    /// Each change to searchItem made through the box re-renders the whole palette, because the
    /// box's callback is created with this component as its receiver.
    /// </summary>
    public class DashboardLayoutItmesComponent : SilverSolutionComponentBase {

#region EventCallbacks




        /// <summary>
        /// Raised with false by Save and with true by Save and Return, so the parent tells the two
        /// apart only by the flag; an unbound callback makes both buttons do nothing.
        /// </summary>
        [Parameter] public EventCallback<bool> OnSaveClick { get; set; }
        [Parameter] public EventCallback OnCancelClick { get; set; }
        /// <summary>
        /// Carries no argument; what Save As does is decided entirely by the parent.
        /// </summary>
        [Parameter] public EventCallback OnSaveAsClick { get; set; }


#endregion

#region Parameters



        /// <summary>
        /// Picks the palette: true shows Controllers, Charts and Views, while false, the default,
        /// shows Controllers, Buttons and View Bars.
        /// </summary>
        [Parameter] public bool IsUserDashboard { get; set; } = false;

#endregion

#region Fields

        GridUserActionsItem newItem = new GridUserActionsItem();
        /// <summary>
        /// Starts empty, and every string contains the empty string, so all tiles are visible until
        /// the user types.
        /// </summary>
        string searchItem = "";

#endregion


#region Rendering

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The outer container holds three siblings in this order: toolbar, search bar, then
            // the cascaded item groups.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "layout-items-container");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "toolbar-items");
            __builder.OpenElement(4, "button");
            __builder.AddAttribute(5, "class", "btn btn-primary");
            // The handler is created with this component as receiver, so after the parent's
            // callback completes, this palette re-renders too.
            __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(6, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => this.OnSaveClick.InvokeAsync(false)));
            __builder.AddContent(7, "Save");
            __builder.CloseElement();
            __builder.AddMarkupContent(8, "\n        ");
            __builder.OpenElement(9, "button");
            __builder.AddAttribute(10, "class", "btn btn-primary");
            // Same callback as the Save button, differing only in the flag passed.
            __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(11, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => this.OnSaveClick.InvokeAsync(true)));
            __builder.AddContent(12, "Save and Return");
            __builder.CloseElement();
            __builder.AddMarkupContent(13, "\n        ");
            __builder.OpenElement(14, "button");
            __builder.AddAttribute(15, "class", "btn btn-primary ");
            __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(16, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => this.OnSaveAsClick.InvokeAsync()));
            __builder.AddContent(17, "Save As");
            __builder.CloseElement();
            __builder.AddMarkupContent(18, "\n\n        ");
            __builder.OpenElement(19, "button");
            __builder.AddAttribute(20, "class", "btn btn-warning ");
            __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(21, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => this.OnCancelClick.InvokeAsync()));
            __builder.AddContent(22, "Cancel");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(23, "\n\n    ");
            __builder.OpenElement(24, "div");
            __builder.AddAttribute(25, "class", "search-bar");
            // The text box is two-way bound. Value feeds it searchItem, ValueChanged writes typed
            // text back, and ValueExpression identifies the bound field to the input.
            __builder.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(26);
            __builder.AddComponentParameter(27, "Placeholder", (object)"Search items");
            __builder.AddComponentParameter(28, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.searchItem));
            // Assigning the field is enough: the callback's receiver re-renders afterwards and
            // pushes the new text through the CascadingValue below.
            __builder.AddComponentParameter(29, "ValueChanged", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<string>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => this.searchItem = __value, this.searchItem))));
            __builder.AddComponentParameter(30, "ValueExpression", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<string>>>((global::System.Linq.Expressions.Expression<global::System.Func<string>>)(() => this.searchItem)));
            __builder.CloseComponent();
            __builder.CloseElement();
            // The box's text reaches every tile below as the cascaded "SearchItem".
            __builder.OpenComponent<CascadingValue<string>>(143);
            // This string must equal the Name on GridLayoutItem's CascadingParameter, since tiles
            // receive the search text by this name and not by type.
            __builder.AddComponentParameter(144, "Name", (object)"SearchItem");
            // The CascadingValue is not marked fixed, so subscribed tiles re-render whenever the
            // string changes. For example, typing "entity" with IsUserDashboard false leaves only
            // the BusinessEntity and BusinessEntityTitle tiles.
            __builder.AddComponentParameter(145, "Value", (object)this.searchItem);
            __builder.AddAttribute(146, "ChildContent", (RenderFragment)(__builder => {
            // The choice is made inside the cascaded content, so either palette receives the same
            // search text.
            if (this.IsUserDashboard)
            {
                // This branch uses sequence numbers 31 to 72 and the other uses 73 to 142.
                // Flipping IsUserDashboard therefore makes the diff replace the whole items block
                // instead of matching tiles across palettes.
                __builder.OpenElement(31, "div");
                __builder.AddAttribute(32, "class", "items");
                // Group titles are not searched. A group whose tiles are all filtered out is still
                // emitted, and only its tiles vanish.
                __builder.OpenComponent<LayoutItemGroup>(33);
                __builder.AddComponentParameter(34, "Title", (object)"Controllers");
                __builder.AddAttribute(35, "ChildContent", (RenderFragment)(__builder2 => {
                    // This palette's business-entity tile creates
                    // GridUserDashboardBusinessEntityItem, while the other palette's tile with the
                    // same label and class creates GridBusinessEntityItem. What a drag produces
                    // therefore depends on IsUserDashboard.
                    __builder2.OpenComponent<GridLayoutItem<GridUserDashboardBusinessEntityItem>>(36);
                    __builder2.AddComponentParameter(37, "CssClass", (object)"BusinessEntity");
                    // Content is both the tile's visible text and the text the search is matched
                    // against.
                    __builder2.AddComponentParameter(38, "Content", (object)"BusinessEntity");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(39, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridBusinessEntityList>>(40);
                    __builder2.AddComponentParameter(41, "CssClass", (object)"BusinessEntityList");
                    // The label has spaces that the class lacks, so searching "entity list" keeps
                    // this tile but "entitylist" hides it.
                    __builder2.AddComponentParameter(42, "Content", (object)"Business Entity List");
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(43, "\n            ");
                __builder.OpenComponent<LayoutItemGroup>(44);
                __builder.AddComponentParameter(45, "Title", (object)"Charts");
                __builder.AddAttribute(46, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    // Searching "chart" keeps all three chart tiles, because matching ignores case
                    // and each label contains it. The other groups in this palette then show no
                    // tiles.
                    __builder2.OpenComponent<GridLayoutItem<GridChartItem>>(47);
                    __builder2.AddComponentParameter(48, "CssClass", (object)"Chart");
                    __builder2.AddComponentParameter(49, "Content", (object)"Chart");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(50, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridAccumulationChartItem>>(51);
                    __builder2.AddComponentParameter(52, "CssClass", (object)"AccumulationChart");
                    __builder2.AddComponentParameter(53, "Content", (object)"Accumulation Chart");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(54, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridAdvanceChartItem>>(55);
                    __builder2.AddComponentParameter(56, "CssClass", (object)"AdvanceChart");
                    __builder2.AddComponentParameter(57, "Content", (object)"Advance Chart");
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(58, "\n            ");
                __builder.OpenComponent<LayoutItemGroup>(59);
                __builder.AddComponentParameter(60, "Title", (object)"Views");
                __builder.AddAttribute(61, "ChildContent", (RenderFragment)(__builder2 => {
                    // GridTextItem appears with the same label in both palettes, so a search for
                    // "text" finds it whichever palette is shown.
                    __builder2.OpenComponent<GridLayoutItem<GridTextItem>>(62);
                    __builder2.AddComponentParameter(63, "CssClass", (object)"Text");
                    __builder2.AddComponentParameter(64, "Content", (object)"Text");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(65, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridEmbeddedItem>>(66);
                    __builder2.AddComponentParameter(67, "CssClass", (object)"Embedded");
                    __builder2.AddComponentParameter(68, "Content", (object)"Embedded");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(69, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridComponentItem>>(70);
                    __builder2.AddComponentParameter(71, "CssClass", (object)"Component");
                    __builder2.AddComponentParameter(72, "Content", (object)"Component");
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            else
            {
                // The non-user palette's sequence numbers continue where the user branch stops, so
                // the two ranges never overlap.
                __builder.OpenElement(73, "div");
                __builder.AddAttribute(74, "class", "items");
                __builder.OpenComponent<LayoutItemGroup>(75);
                __builder.AddComponentParameter(76, "Title", (object)"Controllers");
                __builder.AddAttribute(77, "ChildContent", (RenderFragment)(__builder2 => {
                    __builder2.OpenComponent<GridLayoutItem<GridBusinessEntityItem>>(78);
                    __builder2.AddComponentParameter(79, "CssClass", (object)"BusinessEntity");
                    __builder2.AddComponentParameter(80, "Content", (object)"BusinessEntity");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(81, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridReplyItem>>(82);
                    // Here the class "GridReplyItem" differs from the label "Reply Item"; only the
                    // label is searched, so "gridreply" finds nothing.
                    __builder2.AddComponentParameter(83, "CssClass", (object)"GridReplyItem");
                    __builder2.AddComponentParameter(84, "Content", (object)"Reply Item");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(85, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridSubControllerItem>>(86);
                    __builder2.AddComponentParameter(87, "CssClass", (object)"SubController");
                    __builder2.AddComponentParameter(88, "Content", (object)"SubController");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(89, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridLinkItem>>(90);
                    __builder2.AddComponentParameter(91, "CssClass", (object)"Link");
                    __builder2.AddComponentParameter(92, "Content", (object)"Link");
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(93, "\n            ");
                __builder.OpenComponent<LayoutItemGroup>(94);
                __builder.AddComponentParameter(95, "Title", (object)"Buttons");
                __builder.AddAttribute(96, "ChildContent", (RenderFragment)(__builder2 => {
                    // Each tile in this group creates its own item type on drag:
                    // GridUserActionsItem or GridManageButtonsItem.
                    __builder2.OpenComponent<GridLayoutItem<GridUserActionsItem>>(97);
                    __builder2.AddComponentParameter(98, "CssClass", (object)"UserActions");
                    __builder2.AddComponentParameter(99, "Content", (object)"User Actions");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(100, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridManageButtonsItem>>(101);
                    __builder2.AddComponentParameter(102, "CssClass", (object)"ManageButtons");
                    __builder2.AddComponentParameter(103, "Content", (object)"Manage Buttons");
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(104, "\n            ");
                __builder.OpenComponent<LayoutItemGroup>(105);
                __builder.AddComponentParameter(106, "Title", (object)"View Bars");
                __builder.AddAttribute(107, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<GridLayoutItem<GridTextItem>>(108);
                    __builder2.AddComponentParameter(109, "CssClass", (object)"Text");
                    __builder2.AddComponentParameter(110, "Content", (object)"Text");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(111, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridVisibilitySliderItem>>(112);
                    __builder2.AddComponentParameter(113, "CssClass", (object)"VisibilitySlider");
                    __builder2.AddComponentParameter(114, "Content", (object)"VisibilitySlider");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(115, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridTableTypeSwitchItem>>(116);
                    __builder2.AddComponentParameter(117, "CssClass", (object)"TableTypeSwitch");
                    __builder2.AddComponentParameter(118, "Content", (object)"TableTypeSwitch");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(119, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridHeaderBarItem>>(120);
                    __builder2.AddComponentParameter(121, "CssClass", (object)"HeaderBar");
                    __builder2.AddComponentParameter(122, "Content", (object)"HeaderBar");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(123, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridBusinessEntityTitleItem>>(124);
                    __builder2.AddComponentParameter(125, "CssClass", (object)"BusinessEntityTitle");
                    __builder2.AddComponentParameter(126, "Content", (object)"BusinessEntityTitle");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(127, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridBusinessControllerTitleItem>>(128);
                    __builder2.AddComponentParameter(129, "CssClass", (object)"ControllerTitle");
                    __builder2.AddComponentParameter(130, "Content", (object)"ControllerTitle");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(131, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridUserActionQueueListItem>>(132);
                    __builder2.AddComponentParameter(133, "CssClass", (object)"UserActionQueueList");
                    __builder2.AddComponentParameter(134, "Content", (object)"UserActionQueueList");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(135, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridRequiredFieldVisibilityItem>>(136);
                    // The label is matched exactly as spelled, "RequiredFieldsVisibilty", so
                    // searching "visibility" keeps VisibilitySlider but hides this tile.
                    __builder2.AddComponentParameter(137, "CssClass", (object)"RequiredFieldsVisibilty");
                    __builder2.AddComponentParameter(138, "Content", (object)"RequiredFieldsVisibilty");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(139, "\n                ");
                    __builder2.OpenComponent<GridLayoutItem<GridEmbeddedItem>>(140);
                    __builder2.AddComponentParameter(141, "CssClass", (object)"Embedded");
                    __builder2.AddComponentParameter(142, "Content", (object)"Embedded");
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
        }

        #endregion
    }
}
