/*
 * Renders an editor for one grid dashboard layout item. In edit mode it shows an "Edit" button
 * that opens a full-width modal dialog; in view mode it shows only the item's layout type name.
 * The dialog edits the item in place: the title, the CSS class and, where supported, the
 * orientation fields write straight into LayoutItem, and a type switch adds the editor that
 * matches the item's runtime type. Code-completion suggestions are rebuilt on every render from
 * the item's selected source method plus the cascaded SuggestionVariables. They are passed down as
 * cascading values, so choosing a new method only needs a re-render for the suggestions to update.
 */
using Microsoft.AspNetCore.Components;
using Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups;
using Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.Charts;
using Silver.Services.EditorServices;
using Silver.Models;
using Silver.Models.Actions;
using Silver.Models.Dashboard.Grid;
using Silver.Models.EditModel.Controller;
using Silver.Models.Enums;
using Silver.Services;
using Syncfusion.Blazor.Popups;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid;

/// <summary>
/// Each instance edits exactly one layout item. The isPopup flag is the only state that controls
/// whether the dialog is visible, and every open and close path reads or writes it.
/// </summary>
public class GridLayoutItemEditPopup : SilverSolutionComponentBase
{
    /// <summary>
    /// Builds a toggle area (an edit button or a read-only label) followed by one dialog. The
    /// dialog is always part of the tree and is shown or hidden only through its Visible parameter,
    /// so its content is rebuilt on each render, including GetSuggestions and the type switch.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // In view mode no button is rendered, so OpenPopup cannot be reached from this component's
        // own markup.
        if (!IsViewMode)
        {
            __builder.OpenElement(0, "div");
            __builder.OpenElement(1, "button");
            __builder.AddAttribute(2, "class", "btn btn-success btn-sm");
            // The click handler is OpenPopup, which triggers a re-render and then sets isPopup to
            // true.
            __builder.AddAttribute(3, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OpenPopup));
            __builder.AddMarkupContent(4, "\n            Edit\n        ");
            __builder.CloseElement();
            __builder.CloseElement();
        }
        else
        {
            __builder.OpenElement(5, "div");
            // A null LayoutTypeName is shown as empty text, but the dialog's CssClass and header
            // below use the raw value.
            __builder.AddContent(6, LayoutItem.LayoutTypeName ?? "");
            __builder.CloseElement();
        }
        __builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(7);
        // The layout type name is added as a second CSS class. For example, a type name of "Chart"
        // gives the dialog the classes "layoutHeader Chart".
        __builder.AddComponentParameter(8, "CssClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("layoutHeader " + LayoutItem.LayoutTypeName));
        __builder.AddComponentParameter(9, "AllowDragging", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true));
        __builder.AddComponentParameter(10, "CloseOnEscape", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true));
        __builder.AddComponentParameter(11, "IsModal", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true));
        __builder.AddComponentParameter(12, "ShowCloseIcon", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true));
        __builder.AddComponentParameter(13, "Width", (object)"100%");
        __builder.AddComponentParameter(14, "MinHeight", (object)"100%");
        // Visible and VisibleChanged bind the dialog's visibility to isPopup in both directions.
        // When the dialog closes itself through its close icon or the Escape key, it writes false
        // back into the field.
        __builder.AddComponentParameter(15, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck((bool)(isPopup)));
        __builder.AddComponentParameter(16, "VisibleChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => isPopup = __value, isPopup))));
        __builder.AddAttribute(17, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(18);
            __builder2.AddAttribute(19, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenElement(20, "div");
                __builder3.AddMarkupContent(21, "\n                Edit ");
                __builder3.AddContent(22, LayoutItem.LayoutTypeName);
                __builder3.CloseElement();
            }));
            __builder2.AddAttribute(23, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                // Cascades the result of GetSuggestions under the name "SuggestionVariables",
                // which overrides any outer cascade of that name for everything inside.
                // GetSuggestions also resets methodAllReturnList, and it runs before the nested
                // ReturnVariables cascade reads that field, so both cascades describe the same
                // selected method.
                __Blazor.Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.GridLayoutItemEditPopup.TypeInference.CreateCascadingValue_0<System.Collections.Generic.List<Silver.Models.Actions.MonacoSuggestionModel>>(__builder3, 24, 25, "SuggestionVariables", 26, GetSuggestions(), 27, (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __Blazor.Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.GridLayoutItemEditPopup.TypeInference.CreateCascadingValue_1<System.Collections.Generic.List<Silver.Models.Actions.ActionVariableMeta>>(__builder4, 28, 29, "ReturnVariables", 30, methodAllReturnList, 31, (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenElement(32, "div");
                        __builder5.AddAttribute(33, "class", "d-flex flex-column");
                        __builder5.AddAttribute(34, "style", "height:calc(100vh - 120px);");
                        __builder5.OpenElement(35, "div");
                        __builder5.AddAttribute(36, "class", "layout-container mt-1 mb-3 d-flex flex-column align-items-center w-100 h-100");
                        // Only source-backed items get the header editor. OnParametersSet has
                        // already made sure their SourceMethodAction is not null before this
                        // point.
                        if (LayoutItem is GridSourceBaseItem _gridSourceBaseItem)
                        {
                            __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.GridHeaderEditPopup>(37);
                            __builder5.AddComponentParameter(38, "SourceBaseItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_gridSourceBaseItem));
                            // When a method is picked in the header editor, LoadMethodSuggestions
                            // re-renders this component. That recomputes both cascades for the
                            // newly chosen method.
                            __builder5.AddComponentParameter(39, "OnMethodSelected", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, LoadMethodSuggestions)));
                            __builder5.CloseComponent();
                        }
                        __builder5.OpenElement(40, "div");
                        __builder5.AddAttribute(41, "class", "d-flex mt-2");
                        __builder5.AddAttribute(42, "style", "width:90%");
                        __builder5.OpenElement(43, "div");
                        __builder5.AddAttribute(44, "class", " d-flex flex-column");
                        __builder5.AddAttribute(45, "style", "width:50%");
                        __builder5.AddMarkupContent(46, "<label class=\" d-flex align-items-center\">Title</label>\n                                    ");
                        __builder5.OpenElement(47, "div");
                        __builder5.AddAttribute(48, "class", "d-flex align-items-center");
                        __builder5.OpenComponent<Silver.Blazor.Editor.Components.General.SilverVariable.SilverDynamicVariableTextbox>(49);
                        __builder5.AddComponentParameter(50, "Width", (object)"100%");
                        __builder5.AddComponentParameter(51, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(LayoutItem.Title));
                        // The title binding assigns directly to LayoutItem.Title. Edits therefore
                        // take effect on the shared item immediately, not when Save is clicked.
                        __builder5.AddComponentParameter(52, "TextChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => LayoutItem.Title = __value, LayoutItem.Title))));
                        __builder5.CloseComponent();
                        __builder5.CloseElement();
                        __builder5.CloseElement();
                        __builder5.AddMarkupContent(53, "\n                                ");
                        // The CSS class box gets its own nested cascade under the same name. It
                        // holds the method and cascaded suggestions from GetSuggestions, followed
                        // by the full bootstrap class suggestions. GetSuggestions runs a second
                        // time here on every render.
                        __Blazor.Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.GridLayoutItemEditPopup.TypeInference.CreateCascadingValue_2<System.Collections.Generic.List<Silver.Models.Actions.MonacoSuggestionModel>>(__builder5, 54, 55, "SuggestionVariables", 56, GetSuggestionWithBootstrap(), 57, (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenElement(58, "div");
                            __builder6.AddAttribute(59, "class", " d-flex flex-column");
                            __builder6.AddAttribute(60, "style", "width:50%");
                            __builder6.AddMarkupContent(61, "<label class=\" d-flex align-items-center\">Css Class</label>\n                                        ");
                            __builder6.OpenElement(62, "div");
                            __builder6.AddAttribute(63, "class", "d-flex align-items-center");
                            __builder6.OpenComponent<Silver.Blazor.Editor.Components.General.SilverVariable.SilverDynamicVariableTextbox>(64);
                            __builder6.AddComponentParameter(65, "Width", (object)"100%");
                            // LayoutItem.Style is dereferenced without a check, so every item
                            // shown here must carry a non-null Style.
                            __builder6.AddComponentParameter(66, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(LayoutItem.Style.Class));
                            __builder6.AddComponentParameter(67, "TextChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => LayoutItem.Style.Class = __value, LayoutItem.Style.Class))));
                            __builder6.CloseComponent();
                            __builder6.CloseElement();
                            __builder6.CloseElement();
                        }));
                        __builder5.CloseElement();
                        // Only items that implement IGridOriantation get the orientation picker.
                        // For all other items this block is skipped entirely.
                        if (LayoutItem is IGridOriantation gridOriantation)
                        {
                            __builder5.OpenElement(68, "div");
                            __builder5.AddAttribute(69, "class", " mt-2 d-flex flex-column");
                            __builder5.AddAttribute(70, "style", "width:90%");
                            __builder5.AddMarkupContent(71, "<label class=\"d-flex align-items-center\">Orientation</label>\n                                    ");
                            __builder5.OpenElement(72, "div");
                            __builder5.AddAttribute(73, "class", "d-flex align-items-center");
                            // The dropdown's value type is the Silver Orientation enum, and its
                            // data source is the string list built in OnParametersSet. It is
                            // disabled when IsViewMode is true.
                            __builder5.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<Silver.Models.Enums.Orientation, string>>(74);
                            __builder5.AddComponentParameter(75, "Enabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck((bool)(!IsViewMode)));
                            __builder5.AddComponentParameter(76, "CssClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("layout-drops"));
                            __builder5.AddComponentParameter(77, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck((System.Collections.Generic.IEnumerable<System.String>)(orientation)));
                            __builder5.AddComponentParameter(78, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(gridOriantation.Orientation));
                            __builder5.AddComponentParameter(79, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => gridOriantation.Orientation = __value, gridOriantation.Orientation))));
                            // This builds by hand the expression that a bound value would normally
                            // supply. It points at the Orientation property through the
                            // IGridOriantation interface, using the pattern-matched variable as a
                            // constant.
                            __builder5.AddComponentParameter(80, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(System.Linq.Expressions.Expression.Lambda<System.Func<Silver.Models.Enums.Orientation>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Constant(gridOriantation, typeof(Silver.Models.Dashboard.Grid.IGridOriantation)), typeof(Silver.Models.Dashboard.Grid.IGridOriantation).GetProperty(nameof(gridOriantation.Orientation))), Array.Empty<System.Linq.Expressions.ParameterExpression>())));
                            __builder5.CloseComponent();
                            __builder5.CloseElement();
                            __builder5.CloseElement();
                        }
                        // Selects the item-specific editor by runtime type, and the first matching
                        // case wins. If one item type derives from another, the earlier case
                        // decides. Cases that only break, and item types that match no case, show
                        // just the common fields above.
                        switch (LayoutItem)
                        {
                            case GridRequiredFieldVisibilityItem _requiredFieldVisibilityItem:
                                break;
                            case GridTextItem _gridTextItem:
                                __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.GridTextEditPopup>(81);
                                __builder5.AddComponentParameter(82, "GridTextItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_gridTextItem));
                                __builder5.CloseComponent();
                                break;

                            case GridVisibilitySliderItem _sliderItem:
                                break;

                            case GridBusinessEntityItem _businessEntityItem:
                                // The business entity editor also receives the BusinessEntityName
                                // parameter.
                                __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.GridBusinessEntitiyEditPopup>(83);
                                __builder5.AddComponentParameter(84, "GridBusinessEntityItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_businessEntityItem));
                                __builder5.AddComponentParameter(85, "BusinessEntityName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(BusinessEntityName));
                                __builder5.CloseComponent();
                                break;

                            case GridLinkItem _linkItem:
                                __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.GridLinkEditPopup>(86);
                                __builder5.AddComponentParameter(87, "GridLinkItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_linkItem));
                                __builder5.CloseComponent();
                                break;

                            case GridSubControllerItem _subControllerItem:
                                __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.GridSubcontrollerEditPopup>(88);
                                __builder5.AddComponentParameter(89, "SubControllerItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_subControllerItem));
                                // Only the sub-controller editor receives BCE, together with
                                // BusinessEntityName.
                                __builder5.AddComponentParameter(90, "BCE", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(BCE));
                                __builder5.AddComponentParameter(91, "BusinessEntityName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(BusinessEntityName));
                                __builder5.CloseComponent();
                                break;

                            case GridManageButtonsItem _manageButtonsItem:
                                __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.GridManageButtonsEditPopup>(92);
                                __builder5.AddComponentParameter(93, "GridManageButtonsItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_manageButtonsItem));
                                __builder5.CloseComponent();
                                break;

                            case GridUserActionQueueListItem _userActionQueueList:
                                break;

                            case GridBusinessEntityTitleItem _businessEntityTitleItem:
                                break;

                            case GridBusinessControllerTitleItem _businessControllerTitleItem:
                                break;

                            case GridHeaderBarItem _headerBarItem:
                                __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.GridHeaderBarItemEditPopup>(94);
                                __builder5.AddComponentParameter(95, "GridHeaderBarItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_headerBarItem));
                                __builder5.CloseComponent();
                                break;

                            case GridTableTypeSwitchItem _tableTypeSwitchItem:
                                break;

                            case GridUserActionsItem _userActionsItem:
                                __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.GridUserActionEditPopup>(96);
                                __builder5.AddComponentParameter(97, "GridUserActionsItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_userActionsItem));
                                __builder5.CloseComponent();
                                break;

                            case GridUserDashboardBusinessEntityItem _business:
                                __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.GridUserDashboardBusinessEntityEditPopup>(98);
                                __builder5.AddComponentParameter(99, "UserDashboardBusinessEntity", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_business));
                                __builder5.CloseComponent();
                                break;

                            case GridChartItem _chartItem:
                                __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.Charts.GridChartEditPopup>(100);
                                __builder5.AddComponentParameter(101, "GridChartItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_chartItem));
                                __builder5.CloseComponent();
                                break;

                            case GridAdvanceChartItem _advanceChartItem:
                                __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.Charts.GridAdvanceChartEditPopUp>(102);
                                __builder5.AddComponentParameter(103, "AdvanceChartItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_advanceChartItem));
                                __builder5.CloseComponent();
                                break;

                            case GridBusinessEntityList _businessEntityList:
                                __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.GridBusinessEntityListEditPopup>(104);
                                __builder5.AddComponentParameter(105, "GridBusinessEntityList", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_businessEntityList));
                                __builder5.CloseComponent();
                                break;

                            case GridAccumulationChartItem _accumuationChartItem:
                                __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.Charts.GridAccumulationChartEditPopup>(106);
                                __builder5.AddComponentParameter(107, "GridAccumulationChartItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_accumuationChartItem));
                                __builder5.CloseComponent();
                                break;

                            case GridComponentItem _componentItem:
                                __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.GridComponentEditPopup>(108);
                                // This editor is given the ComponentItem parameter only.
                                __builder5.AddComponentParameter(121, "ComponentItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_componentItem));
                                __builder5.CloseComponent();
                                break;

                            case GridEmbeddedItem _embeddedItem:
                                __builder5.OpenComponent<Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.GridEmbeddedEditPopup>(109);
                                __builder5.AddComponentParameter(110, "GridEmbeddedItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(_embeddedItem));
                                __builder5.CloseComponent();
                                break;
                        }
                        __builder5.CloseElement();
                        __builder5.AddMarkupContent(111, "\n                        ");
                        __builder5.OpenElement(112, "div");
                        __builder5.AddAttribute(113, "class", "mt-auto d-flex justify-content-end");
                        __builder5.OpenElement(114, "button");
                        __builder5.AddAttribute(115, "class", "btn btn-primary");
                        // Save only closes the dialog by clearing isPopup. All field edits were
                        // already written into LayoutItem through the bindings, and nothing is
                        // persisted here.
                        __builder5.AddAttribute(116, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => isPopup = false));
                        __builder5.AddContent(117, "Save");
                        __builder5.CloseElement();
                        __builder5.CloseElement();
                        __builder5.CloseElement();
                    }));
                }));
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(118, "\n    ");
            __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogEvents>(119);
            // OnClose clears isPopup for every kind of close, which keeps the field in line with
            // the dialog's actual state.
            __builder2.AddComponentParameter(120, "OnClose", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Popups.BeforeCloseEventArgs>(this, new System.Action(() => isPopup = false))));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// LayoutItem is required. The render code reads LayoutTypeName, Title and Style from it
    /// without null checks, both in view mode and in edit mode.
    /// </summary>
    [Parameter]
    public IGridBaseLayoutItem LayoutItem { get; set; }

    /// <summary>
    /// Cascaded from an ancestor. When no ancestor supplies it, it stays false and the edit button
    /// is shown.
    /// </summary>
    [CascadingParameter(Name = "IsViewMode")]
    public bool IsViewMode { get; set; } = false;

    /// <summary>
    /// Forwarded unchanged to the business entity editor and the sub-controller editor.
    /// </summary>
    [Parameter]
    public string BusinessEntityName {get; set;}

    /// <summary>
    /// Forwarded only to the sub-controller editor.
    /// </summary>
    [Parameter]
    public BusinessControllerEditModel BCE { get; set;}

    /// <summary>
    /// The outer suggestion set. It is appended to every list that GetSuggestions returns, so it
    /// must be cascaded as a non-null list: List.AddRange throws on null.
    /// </summary>
    [CascadingParameter(Name = "SuggestionVariables")]
    public List<MonacoSuggestionModel> SuggestionVariables { get; set; }

    /// <summary>
    /// Runs each time the parent supplies parameters. It rebuilds the orientation name list from
    /// scratch, so repeated calls do not pile up duplicates. It also gives a source-backed item an
    /// empty MethodCallerAction when none is set, so the header editor and GetSuggestions have an
    /// object to read.
    /// </summary>
    protected override void OnParametersSet()
    {
        // The list holds the enum member names as strings, which is the form the orientation
        // dropdown's DataSource expects.
        orientation = Enum.GetNames(typeof(Syncfusion.Blazor.Layouts.Orientation)).ToList();
        if (LayoutItem is GridSourceBaseItem gridSourceBase)
        {
            if (gridSourceBase.SourceMethodAction == null)
            {
                gridSourceBase.SourceMethodAction = new MethodCallerAction();
            }
        }
    }

    /// <summary>
    /// Suggestions are not cached. They are computed during rendering, so reloading them means
    /// requesting a render. InvokeAsync runs StateHasChanged on the renderer's synchronization
    /// context, which makes this method safe to call from child callbacks.
    /// </summary>
    public async Task LoadMethodSuggestions()
    {
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Builds the suggestion list in a fixed order: return-value suggestions of the selected source
    /// method come first, then the cascaded SuggestionVariables. As a side effect it replaces
    /// methodAllReturnList. For example, with a selected method whose metadata lists two return
    /// variables, methodAllReturnList holds those two and the list starts with that method's
    /// suggestions. For a non-source item, the list is only the cascaded suggestions and
    /// methodAllReturnList keeps its previous value.
    /// </summary>
    public List<MonacoSuggestionModel> GetSuggestions()
    {
        var list = new List<MonacoSuggestionModel>();
        if (LayoutItem is GridSourceBaseItem gridSourceBase)
        {
            // With no method chosen, only the cascaded suggestions are returned, and no return
            // variables.
            methodAllReturnList = new();
            // Both the action and its MethodId must be set before any lookup happens. A null
            // MethodId is treated as "no method chosen".
            if (gridSourceBase.SourceMethodAction != null && gridSourceBase.SourceMethodAction.MethodId != null)
            {
                // Searches the solution's method actions for one whose ActionId equals the
                // selected MethodId. FirstOrDefault yields null when none matches, and the
                // null-forgiving operator only silences the compiler warning; the next line checks
                // for null.
                MethodAction action = actionService.GetMethodActions(Solution).FirstOrDefault(x => x.ActionId == gridSourceBase.SourceMethodAction.MethodId)!;
                // If the selected id no longer matches any action, the reset to an empty
                // methodAllReturnList stands and no method suggestions are added.
                if (action is not null)
                {
                    // The ReturnVariables cascade shows whatever ReturnVariablesMeta returns for
                    // the matched action.
                    methodAllReturnList = action.ReturnVariablesMeta;
                    var suggestion = actionEditService.GetMethodReturnSuggestions(Solution, action);
                    list.AddRange(suggestion);
                }
            }
        }
        // The cascaded suggestions are added after the method's suggestions, so the
        // method-specific entries come first in the result.
        list.AddRange(SuggestionVariables);
        return list;
    }


    /// <summary>
    /// The only state that decides whether the dialog is open. OpenPopup sets it to true; Save,
    /// OnClose and the dialog's VisibleChanged callback set it to false.
    /// </summary>
    private bool isPopup = false;
    /// <summary>
    /// Filled in OnParametersSet and used as the orientation dropdown's data source. It is empty
    /// until parameters have been set once.
    /// </summary>
    private List<string> orientation = new List<string>();
    /// <summary>
    /// Rewritten by GetSuggestions on each render for source-backed items. It is cascaded as
    /// "ReturnVariables" to the dialog content.
    /// </summary>
    private List<ActionVariableMeta> methodAllReturnList = new();

    /// <summary>
    /// Used by GetSuggestions to list the solution's method actions so that the selected source
    /// method can be resolved.
    /// </summary>
    [Inject]
    IActionService actionService { get; set; }
    /// <summary>
    /// Supplies the method return-value suggestions and the full bootstrap class suggestion set.
    /// </summary>
    [Inject]
    IActionEditService actionEditService { get; set; }

    /// <summary>
    /// Requests a render first and then sets isPopup. The click event callback renders again once
    /// this task completes, so the dialog opens on that later render, with suggestions computed
    /// from the current item.
    /// </summary>
    public async Task OpenPopup()
    {
        await LoadMethodSuggestions();
        isPopup = true;
    }

    /// <summary>
    /// Concatenates GetSuggestions with the full bootstrap suggestion set, method and cascaded
    /// entries first and bootstrap entries last. Because it calls GetSuggestions, it also resets
    /// methodAllReturnList.
    /// </summary>
    public List<MonacoSuggestionModel> GetSuggestionWithBootstrap()
    {
        var suggestions = new List<MonacoSuggestionModel>();
        suggestions.AddRange(GetSuggestions());
        suggestions.AddRange(actionEditService.GetFullBootstrapSuggestions());
        return suggestions;
    }
}
