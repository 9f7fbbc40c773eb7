/*
 * Drives the business-entity and user dashboard editors and the user dashboards list through
 * bUnit, from dropping a tile on the grid to Save, Save As and delete. RenderDashboard takes the
 * user-dashboard flag and a layout id, and Stored() then shows what each save wrote. Tests that
 * end in navigation first navigate to the editor's own address with a returnurl. The final
 * Navigation.Uri then shows where saving sent the user.
 */
using Bunit;
using Silver.Blazor.Components.General.Dashboard;
using Silver.Blazor.Editor.Components.Pages;
using Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid;
using Silver.Models.Dashboard.Grid;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Xunit;

namespace Silver.Blazor.Editor.Tests;

/// <summary>
/// Jobs 13 to 17: the business-entity and user dashboards of the demo solution.
/// </summary>
public class DashboardJobTests : EditorTest
{
    [Fact]
    public void Job13_tile_dropped_on_a_cell_is_saved_and_the_editor_returns()
    {
        // The returnurl value is where Save and Return navigates afterwards, as the last assertion
        // checks.
        Navigation.NavigateTo("/Editor/demo/BusinessDashboard/bd-customer?returnurl=/Editor/demo");
        var cut = RenderDashboard(false, "bd-customer");
        cut.FindComponent<SfTextBox>().Find("input").Input("Customer board");

        cut.Find(".layout-items .layout-item.Text").DragStart();
        // Cell takes the column, then the row. Dropping on (2, 3) places the tile on row 3 to 4
        // and column 2 to 3, so a dropped tile spans one track each way.
        Cell(cut, 2, 3).Drop();

        // The new tile is the last direct layout item of the main grid.
        var tile = cut.FindAll(".main-grid > .layout-item").Last();
        Assert.Contains("grid-row-start:3;grid-row-end:4;grid-column-start:2;grid-column-end:3;", Placement(tile));
        Assert.Equal("Text", tile.QuerySelector(".header-name").TextContent);
        Button(cut, "Save and Return").Click();

        var stored = Stored().BusinessEntityGridLayouts.Single();
        Assert.Equal("Customer board", stored.LayoutName);
        var item = Assert.IsType<GridTextItem>(stored.LayoutItems.Last());
        Assert.Equal((2, 3, 3, 4), (item.ColumnStart, item.ColumnEnd, item.RowStart, item.RowEnd));
        Assert.Equal("http://localhost/Editor/demo", Navigation.Uri);
    }

    [Theory]
    [InlineData(false, "Text", "Text Value:", typeof(GridTextItem))]
    [InlineData(false, "Link", "Show Button:", typeof(GridLinkItem))]
    [InlineData(false, "SubController", "View Type:", typeof(GridSubControllerItem))]
    [InlineData(false, "BusinessEntity", "Include Subcontroller:", typeof(GridBusinessEntityItem))]
    [InlineData(false, "UserActions", "SendNewsletter", typeof(GridUserActionsItem))]
    [InlineData(false, "ManageButtons", "Save and New Button", typeof(GridManageButtonsItem))]
    [InlineData(false, "HeaderBar", "Orientation", typeof(GridHeaderBarItem))]
    [InlineData(false, "Embedded", "Enter embedded html :", typeof(GridEmbeddedItem))]
    [InlineData(true, "BusinessEntity", "Method not selected .", typeof(GridUserDashboardBusinessEntityItem))]
    [InlineData(true, "BusinessEntityList", "Select Controller", typeof(GridBusinessEntityList))]
    [InlineData(true, "Component", "Select Component :", typeof(GridComponentItem))]
    [InlineData(true, "Chart", "Method not selected.", typeof(GridChartItem))]
    [InlineData(true, "AccumulationChart", "Method not selected", typeof(GridAccumulationChartItem))]
    [InlineData(true, "AdvanceChart", "Column chart · preview", typeof(GridAdvanceChartItem))]
    public void Job14_edit_dialog_shows_the_tile_type_editor_and_keeps_the_title(bool user, string tile, string shown, Type type)
    {
        // Each case drops one palette tile on cell (2, 2) and opens its edit dialog with the green
        // button. It then checks a text shown only by that tile type's editor.
        var cut = RenderDashboard(user, user ? "ud-sales" : "bd-customer");
        cut.Find($".layout-items .layout-item.{tile}").DragStart();
        Cell(cut, 2, 2).Drop();
        var added = cut.FindComponents<LayoutItemComponent>().Last();

        added.Find("button.btn-success").Click();
        Assert.Contains(shown, added.Find(".sfs-dialog").TextContent);
        added.Find(".sfs-dialog input[type=text]").Change("New tile");
        Button(added, "Save").Click();
        // The tile's Save closes its dialog. The editor's Save then writes the layout, whose last
        // item must be of the matching type and carry the typed title.
        Assert.Empty(added.FindAll(".sfs-dialog"));
        Button(cut, "Save").Click();

        var stored = Layouts(user, Stored()).Single(x => x.Id == (user ? "ud-sales" : "bd-customer")).LayoutItems.Last();
        Assert.Equal((type, "New tile"), (stored.GetType(), stored.Title));
    }

    [Fact]
    public void Job15_chart_tile_edits_its_series_with_a_preview()
    {
        var cut = RenderDashboard(true, "ud-sales");
        var chart = Tile(cut, "item-monthly-sales");
        chart.Find("button.btn-success").Click();
        Assert.Contains("Monthly sales", chart.FindComponent<ChartFrame>().Markup);
        // The series checkboxes list the fields Month, Sales and Orders. Ticking Orders adds it to
        // the preview and, after both saves, to the stored series after Sales.
        Assert.Equal(["Month", "Sales", "Orders"], chart.FindAll("#chartSeries label").Select(x => x.TextContent.Trim()));

        chart.FindAll("#chartSeries label").Single(x => x.TextContent.Trim() == "Orders").QuerySelector("input").Change(true);
        Assert.Contains("Orders", chart.FindComponent<ChartFrame>().Markup);
        Button(chart, "Save").Click();
        Button(cut, "Save").Click();

        var stored = (GridChartItem)Stored().UserDashboardLayouts[0].LayoutItems.Single(x => x.Id == "item-monthly-sales");
        Assert.Equal(["Sales", "Orders"], stored.ChartSeries);
    }

    [Theory]
    [InlineData(true, "ud-sales", "Sales overview", "UserDashboard")]
    [InlineData(false, "bd-customer", "Customer dashboard", "BusinessDashboard")]
    public void Job16_save_as_stores_a_copy_under_a_new_id_and_opens_it(bool user, string id, string name, string route)
    {
        Navigation.NavigateTo($"/Editor/demo/{route}/{id}?returnurl=/Editor/demo");
        var cut = RenderDashboard(user, id);
        // Save comes first so the original is stored under its id. Save As with a new name then
        // adds a copy with a different id and the same number of items.
        Button(cut, "Save").Click();
        Button(cut, "Save As").Click();
        cut.Find(".sfs-dialog input").Input("Copy");
        cut.Find(".sfs-dialog .btn-primary").Click();

        var stored = Layouts(user, Stored());
        Assert.Equal(name, stored.Single(x => x.Id == id).LayoutName);
        var copy = stored.Single(x => x.LayoutName == "Copy");
        Assert.NotEqual(id, copy.Id);
        Assert.Equal(stored.Single(x => x.Id == id).LayoutItems.Count, copy.LayoutItems.Count);
        // Afterwards the editor opens the copy, and the returnurl value is now URL-encoded.
        Assert.Equal($"http://localhost/Editor/demo/{route}/{copy.Id}?returnurl=%2FEditor%2Fdemo", Navigation.Uri);
    }

    [Fact]
    public void Job17_list_previews_opens_and_deletes_after_confirmation()
    {
        // The dialog provider is rendered so that the delete confirmation can be read and
        // answered.
        var dialogs = Render<SfDialogProvider>();
        var cut = Render<UserDashboardsPage>(p => p.Add(x => x.SolutionId, "demo"));

        cut.FindAll("tbody tr").Single(x => x.TextContent.Contains("Sales overview")).Click();
        // Clicking a row previews that layout's tiles by header name, with no anchor elements.
        Assert.Equal(["Text", "Chart", "Business Entity"], cut.FindAll(".preview-container .header-name").Select(x => x.TextContent));
        Assert.Empty(cut.FindAll(".preview-container .anchor"));
        Button(cut, "Edit").Click();
        Assert.Equal("http://localhost/Editor/demo/UserDashboard/ud-sales?returnurl=/Editor/demo/UserDashboards", Navigation.Uri);

        cut.Find("tbody tr button").Click();
        Assert.Contains("Are you sure you want to delete Sales overview?", dialogs.Markup);
        // The primary button confirms the delete. Both the table row and the stored layout are
        // then gone.
        dialogs.Find(".btn-primary").Click();

        Assert.Empty(cut.FindAll("tbody tr"));
        Assert.Empty(Stored().UserDashboardLayouts);
    }
}
