/*
 * Draws the control strip for one row or column track of a CSS grid, with buttons to add, edit and
 * optionally delete the track, plus a modal dialog for its sizes. Adding builds a new 1fr cell and
 * reports it at once through OnGridUpdate with the flag true, without opening the dialog. Editing
 * points NewGridTemplate at the existing track and opens the dialog, so the sizing inputs change
 * that object in place. Save or close then reports it with the flag false. Deleting reports the
 * track's OrderNumber through OnGridDelete. The parent applies every change.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Components.General.UiEditor;
using Silver.Models.Actions;
using Silver.Models.Dashboard.Grid;
using Silver.Models.Template;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Popups;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;
using BeforeCloseEventArgs = Syncfusion.Blazor.Popups.BeforeCloseEventArgs;


namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid;

public class ToolItemCell : SilverSolutionComponentBase
{
    [Parameter]
    public int Index { get; set; }
    [Parameter]
    public IGridTemplateModel GridTemplateModel { get; set; }
    [Parameter]
    public bool IsRow { get; set; }
    /// <summary>
    /// Chooses the dialog's header and button text, and which template and flag Save reports.
    /// </summary>
    private bool isEditMode = false;
    /// <summary>
    /// In add mode a freshly built cell; in edit mode the very same object as GridTemplateModel.
    /// </summary>
    public IGridTemplateModel NewGridTemplate { get; set; }
    [Parameter]
    public bool IsDeleteAble { get; set; }
    [Parameter]
    public EventCallback<KeyValuePair<IGridTemplateModel, bool>> OnGridUpdate { get; set; }
    [Parameter]
    public EventCallback<int> OnGridDelete { get; set; }  
    /// <summary>
    /// Drives the dialog's Visible attribute and is kept in step through VisibleChanged.
    /// </summary>
    bool popup = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Row strips add "is-row d-flex" so their buttons sit side by side.
        builder.AddAttribute(1, "class", "tool-item-cell " + (IsRow ? "is-row d-flex" : ""));
        // Places the strip on the same grid line as the track it controls.
        builder.AddAttribute(2, "style", getGridStyling());

        builder.OpenElement(3, "button");
        builder.AddAttribute(4, "class", "btn btn-sm d-flex p-1");
        // Add never opens the dialog; see AddPanel.
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddPanel));
        builder.AddMarkupContent(6, "<i class=\"fas fa-plus text-success\"></i>");
        builder.CloseElement();
        builder.AddMarkupContent(7, "\n    ");

        builder.OpenElement(8, "button");
        builder.AddAttribute(9, "class", "btn btn-sm d-flex p-1");
        builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, EditPanel));
        builder.AddMarkupContent(11, "<i class=\"fas fa-pen  text-warning\"></i>");
        builder.CloseElement();

        // Only parents that pass IsDeleteAble get a delete button.
        if (IsDeleteAble)
        {
            builder.OpenElement(12, "button");
            builder.AddAttribute(13, "class", "btn btn-sm d-flex p-1");
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeletePanel));
            builder.AddMarkupContent(15, "<i class=\"fas fa-trash  text-danger\"></i>");
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(16, "\n");

        builder.OpenComponent<SfDialog>(17);
        builder.AddAttribute(18, "IsModal", true);
        builder.AddAttribute(19, "CloseOnEscape", true);
        builder.AddAttribute(20, "ShowCloseIcon", true);
        builder.AddAttribute(21, "AllowDragging", true);
        builder.AddAttribute(22, "Width", "400px");
        builder.AddAttribute(23, "Height", "300px");
        builder.AddAttribute(24, "Visible", popup);
        builder.AddAttribute(25, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visible => popup = visible));
        builder.AddAttribute(26, "ChildContent", (RenderFragment)(dialogBuilder =>
        {
            dialogBuilder.OpenComponent<DialogTemplates>(27);
            dialogBuilder.AddAttribute(28, "Header", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.OpenElement(29, "div");
                headerBuilder.AddContent(30, isEditMode ? "Edit Grid" : "Add Grid");
                headerBuilder.CloseElement();
            }));
            dialogBuilder.AddAttribute(31, "Content", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenElement(32, "div");
                contentBuilder.AddAttribute(33, "class", "grid-popup d-flex flex-column");

                contentBuilder.OpenElement(34, "div");
                contentBuilder.AddAttribute(35, "class", "d-flex");
                contentBuilder.AddMarkupContent(36, "<div style=\"width:20%\">Size</div>");
                contentBuilder.OpenElement(37, "div");
                contentBuilder.AddAttribute(38, "style", "width:80%;");
                contentBuilder.OpenComponent<SizingInput>(39);
                contentBuilder.AddAttribute(40, "SizeTypeFieldWidth", "100px");
                contentBuilder.AddAttribute(41, "IsGridSizing", true);
                contentBuilder.AddAttribute(42, "Sizing", NewGridTemplate.Size);
                // Re-renders on a size change so the Min and Max rows below appear or vanish when
                // the size type changes.
                contentBuilder.AddAttribute(43, "OnSizingChange", EventCallback.Factory.Create<Sizing>(this, StateHasChanged));
                contentBuilder.CloseComponent();
                contentBuilder.CloseElement();
                contentBuilder.CloseElement();

                // Only "minmax" and "min" take a minimum size.
                if (NewGridTemplate.Size.Type == "minmax" || NewGridTemplate.Size.Type == "min")
                {
                    contentBuilder.OpenElement(44, "div");
                    contentBuilder.AddAttribute(45, "class", "d-flex");
                    contentBuilder.AddMarkupContent(46, "<div style=\"width:20%\">Min Size</div>");
                    contentBuilder.OpenElement(47, "div");
                    contentBuilder.AddAttribute(48, "style", "width:80%");
                    contentBuilder.OpenComponent<SizingInput>(49);
                    contentBuilder.AddAttribute(50, "SizeTypeFieldWidth", "100px");
                    contentBuilder.AddAttribute(51, "IsGridSizing", true);
                    contentBuilder.AddAttribute(52, "Sizing", NewGridTemplate.MinSize);
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }

                // "minmax", "fit-content" and "max" take a maximum size, so "minmax" shows both
                // rows.
                if (NewGridTemplate.Size.Type == "minmax" || NewGridTemplate.Size.Type == "fit-content" || NewGridTemplate.Size.Type == "max")
                {
                    contentBuilder.OpenElement(53, "div");
                    contentBuilder.AddAttribute(54, "class", "d-flex");
                    contentBuilder.AddMarkupContent(55, "<div style=\"width:20%\">Max Size</div>");
                    contentBuilder.OpenElement(56, "div");
                    contentBuilder.AddAttribute(57, "style", "width:80%");
                    contentBuilder.OpenComponent<SizingInput>(58);
                    contentBuilder.AddAttribute(59, "SizeTypeFieldWidth", "100px");
                    contentBuilder.AddAttribute(60, "IsGridSizing", true);
                    contentBuilder.AddAttribute(61, "Sizing", NewGridTemplate.MaxSize);
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }
                contentBuilder.CloseElement();
            }));
            dialogBuilder.CloseComponent();
            dialogBuilder.AddMarkupContent(62, "\n    ");

            dialogBuilder.OpenComponent<DialogEvents>(63);
            // Clears popup when the dialog starts closing, so a later edit can open it again, and
            // tells the parent, since the dialog has already changed the track in place.
            dialogBuilder.AddAttribute(64, "OnClose", EventCallback.Factory.Create<BeforeCloseEventArgs>(this, () => { popup = false; return OnGridUpdate.InvokeAsync(new(GridTemplateModel, false)); }));
            dialogBuilder.CloseComponent();
            dialogBuilder.AddMarkupContent(65, "\n    ");

            dialogBuilder.OpenComponent<DialogButtons>(66);
            dialogBuilder.AddAttribute(67, "ChildContent", (RenderFragment)(buttonsBuilder =>
            {
                buttonsBuilder.OpenComponent<DialogButton>(68);
                buttonsBuilder.AddAttribute(69, "IsPrimary", true);
                buttonsBuilder.AddAttribute(70, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                buttonsBuilder.AddAttribute(71, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.AddContent(72, isEditMode ? "Save" : "Add");
                }));
                buttonsBuilder.CloseComponent();
            }));
            dialogBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override void OnParametersSet()
    {
        // Makes sure the edited track has all three sizes, because the dialog reads Size.Type and
        // binds MinSize and MaxSize directly.
        GridTemplateModel.Size ??= new Sizing();
        GridTemplateModel.MaxSize ??= new Sizing();
        GridTemplateModel.MinSize ??= new Sizing();
    }

    private void AddPanel()
    {
        // The new cell copies the clicked track's OrderNumber and has empty min and max sizes.
        // Where it goes is left to the OnGridUpdate handler.
        NewGridTemplate = new GridCellTemplateModel
        {
            MaxSize = new(),
            MinSize = new(),
            Size = new(),
            OrderNumber = GridTemplateModel.OrderNumber
        };

        NewGridTemplate.Size.Value = 1;
        NewGridTemplate.Size.Type = "fr";
        
        isEditMode = false;
        // With isEditMode false, Save reports (NewGridTemplate, true) right away.
        Save();
    }

    private void EditPanel()
    {
        // This copies the reference, not the data, so dialog edits show up on the track before
        // Save is pressed.
        NewGridTemplate = GridTemplateModel;
        isEditMode = true;
        popup = true;
    }
    private void DeletePanel()
    {
        // Sends the track's OrderNumber, not its position Index.
        OnGridDelete.InvokeAsync(GridTemplateModel.OrderNumber);
    }
    private void Save()
    {
        // Both branches close the dialog and leave edit mode. They differ only in the template
        // sent and the new/changed flag.
        if (isEditMode)
        {
            popup = false;
            isEditMode = false;
            KeyValuePair<IGridTemplateModel, bool> GridTemplate = new KeyValuePair<IGridTemplateModel, bool>(GridTemplateModel, false);
            OnGridUpdate.InvokeAsync(GridTemplate);
        }
        else
        {
            popup = false;
            isEditMode = false;
            KeyValuePair<IGridTemplateModel, bool> GridTemplate = new KeyValuePair<IGridTemplateModel, bool>(NewGridTemplate, true);
            OnGridUpdate.InvokeAsync(GridTemplate);
        }
    }

    /// <summary>
    /// For a row strip with Index 3 the style is "grid-column-start:3; grid-column-end:4;
    /// grid-row:1;". For a column strip it is "grid-row-start:3; grid-row-end:4;".
    /// </summary>
    private string getGridStyling()
    {
        if(IsRow)
        {
            return $"grid-column-start:{Index}; grid-column-end:{Index + 1}; grid-row:1;";
        }
        return $"grid-row-start:{Index}; grid-row-end:{Index + 1};";
    }

}
