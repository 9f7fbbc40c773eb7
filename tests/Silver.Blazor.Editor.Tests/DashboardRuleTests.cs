/*
 * Checks rules shared by the business-entity and user dashboard editors, with most tests running
 * once for each through the user flag. The rules cover adding and deleting grid tracks, the
 * palette search, the business entity list and advance chart tile editors, and the name rules of
 * Save and Save As. Track tests read the edited model through Edited(cut) rather than the markup.
 * StoredId gives the id of the single layout each dashboard list starts with.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Silver.Blazor.Components.General.Dashboard;
using Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.BusinessEntityDashboard;
using Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid;
using Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups.Charts;
using Silver.Models.Dashboard.Grid;
using Syncfusion.Blazor.Inputs;
using Xunit;

namespace Silver.Blazor.Editor.Tests;

/// <summary>
/// Both dashboard editors: track insert and delete, the palette, tile editors, and the save rules.
/// </summary>
public class DashboardRuleTests : EditorTest
{
    private static string StoredId(bool user) => user ? "ud-sales" : "bd-customer";

    /// <summary>
    /// The toolbar cell of the 1-based column or row.
    /// </summary>
    private static IElement ToolCell(IRenderedComponent<IComponent> cut, bool column, int order) =>
        cut.FindAll(column ? ".tool-item-cell.is-row" : ".tool-item-cell:not(.is-row)")[order - 1];

    /// <summary>
    /// Gives an item's start and end grid lines on the chosen axis. An item filling only the first
    /// track is (1, 2).
    /// </summary>
    private static (int, int) Span(IGridBaseLayoutItem item, bool column) =>
        column ? (item.ColumnStart, item.ColumnEnd) : (item.RowStart, item.RowEnd);

    [Theory]
    [InlineData(false, true, 2)]
    [InlineData(false, false, 3)]
    [InlineData(true, true, 1)]
    [InlineData(true, false, 2)]
    public void Added_track_goes_before_the_clicked_one_and_shifts_the_items_at_or_after_it(bool user, bool column, int order)
    {
        var cut = RenderDashboard(user, StoredId(user));
        var layout = Edited(cut);
        var tracks = column ? layout.Columns : layout.Rows;
        var clicked = tracks[order - 1];
        // The expected spans are worked out before the click. An item starting at or after the
        // clicked order moves by one at both ends, so with order 2, an item at 2-3 becomes 3-4. An
        // item at 1-3 stays 1-3, because only the start is compared.
        var expected = layout.LayoutItems.Select(x => Span(x, column)).Select(x => x.Item1 >= order ? (x.Item1 + 1, x.Item2 + 1) : x).ToList();

        ToolCell(cut, column, order).QuerySelector("button").Click();

        // The clicked track object moves one place later, and a new 1fr track takes its old place.
        // The toolbar keeps one cell per track.
        Assert.Same(clicked, tracks[order]);
        Assert.Equal("1fr", tracks[order - 1].Size.GetStyleValueString());
        Assert.Equal(expected, layout.LayoutItems.Select(x => Span(x, column)));
        Assert.Equal(tracks.Count, cut.FindAll(column ? ".tool-item-cell.is-row" : ".tool-item-cell:not(.is-row)").Count);
    }

    [Theory]
    [InlineData(false, true, 3)]
    [InlineData(false, false, 1)]
    [InlineData(true, true, 2)]
    [InlineData(true, false, 1)]
    public void Delete_removes_the_track_at_its_1_based_order_and_never_the_last(bool user, bool column, int order)
    {
        var cut = RenderDashboard(user, StoredId(user));
        var tracks = column ? Edited(cut).Columns : Edited(cut).Rows;
        // The expected list is every track except the one at index order - 1.
        var kept = tracks.Where((_, i) => i != order - 1).ToList();

        ToolCell(cut, column, order).QuerySelector(".fa-trash").ParentElement.Click();

        Assert.Equal(kept, tracks);
        // When a single track is left, its toolbar cell shows no trash button, so the last track
        // can't be deleted.
        Assert.Equal(tracks.Count > 1, ToolCell(cut, column, 1).QuerySelector(".fa-trash") != null);
    }

    [Theory]
    [InlineData(false, true, 2, "1-3 1-2 2-3 2-3")]
    [InlineData(false, false, 1, "1-2 1-3 1-2 2-3")]
    [InlineData(true, true, 1, "1-2 1-2 1-2")]
    [InlineData(true, false, 1, "1-2 1-2 1-2")]
    public void Delete_moves_back_each_item_edge_after_the_track_and_keeps_one_track(bool user, bool column, int order, string spans)
    {
        var cut = RenderDashboard(user, StoredId(user));
        ToolCell(cut, column, order).QuerySelector(".fa-trash").ParentElement.Click();

        // Spans are joined as start-end in layout order. Each edge past the deleted track moves
        // back by one.
        Assert.Equal(spans, string.Join(" ", Edited(cut).LayoutItems.Select(x => Span(x, column)).Select(x => $"{x.Item1}-{x.Item2}")));
    }

    [Theory]
    [InlineData(false, "TEXT", "Text")]
    [InlineData(true, "chart", "Chart,Accumulation Chart,Advance Chart")]
    public void Palette_search_shows_only_the_tiles_whose_text_holds_it(bool user, string search, string shown)
    {
        var cut = RenderDashboard(user, StoredId(user));
        // "TEXT" finds Text and "chart" finds all three chart tiles, so the match ignores case and
        // may fall anywhere in the tile text.
        cut.Find(".search-bar input").Input(search);

        Assert.Equal(shown.Split(','), cut.FindAll(".layout-items .layout-item").Select(x => x.TextContent));
    }

    [Fact]
    public void Business_entity_list_controller_pick_offers_that_controllers_lists_and_clears_the_list()
    {
        var cut = RenderDashboard(false, "bd-customer");
        var tile = Tile(cut, "item-orders");
        tile.Find("button.btn-success").Click();
        // Choosing OrderController fills the second select with a prompt and that controller's one
        // list, OrderLines.
        tile.Find(".sfs-dialog select").Change("OrderController");

        Assert.Equal(["Select a list", "OrderLines"], tile.FindAll(".sfs-dialog select")[1].Children.Select(x => x.TextContent));
        Button(tile, "Save").Click();
        Button(cut, "Save").Click();
        var stored = (GridBusinessEntityList)Stored().BusinessEntityGridLayouts[0].LayoutItems.Single(x => x.Id == "item-orders");
        // The stored tile keeps the controller and has no list name, because picking a controller
        // clears the list.
        Assert.Equal(("OrderController", null), (stored.ControllerName, stored.BusinessEntityListName));
    }

    /// <summary>
    /// The edit dialog of an advance chart tile, with a method and the legend shown, on the user dashboard.
    /// </summary>
    private IRenderedComponent<LayoutItemComponent> AdvanceChart()
    {
        // The tile is added to the first stored user layout before rendering, so the editor loads
        // it with its method and legend set.
        Store(x => x.UserDashboardLayouts[0].LayoutItems.Add(new GridAdvanceChartItem { Id = "item-advance", ShowLegend = true, SourceMethodAction = new() { MethodId = "m-customer-stats" } }));
        var chart = Tile(RenderDashboard(true, "ud-sales"), "item-advance");
        chart.Find("button.btn-success").Click();
        return chart;
    }

    [Fact]
    public void Advance_chart_preview_follows_the_x_axis_and_the_palette_swatches_by_position()
    {
        var chart = AdvanceChart();
        // Option "2" of the axis editor makes the preview show a DateTime x axis.
        chart.FindComponent<AxisEditor>().Find("select").Change("2");
        Assert.Contains("(DateTime)", chart.FindComponent<ChartFrame>().Markup);

        Button(chart, "Add Color").Click();
        Button(chart, "Add Color").Click();
        chart.FindAll(".advance-chart-palette-item input")[1].Change("#ff0000");
        // Two colors are added and the second is set to red. After Remove only red is left, both
        // in the inputs and in the preview's swatches, which follow the same order.
        Button(chart, "Remove").Click();

        Assert.Equal(["#ff0000"], chart.FindAll(".advance-chart-palette-item input").Select(x => x.GetAttribute("value")));
        Assert.Equal(["#ff0000"], chart.FindComponent<ChartFrame>().FindAll("span[title]").Select(x => x.GetAttribute("title")));
    }

    [Fact]
    public void Advance_chart_series_name_reaches_the_preview_legend()
    {
        var chart = AdvanceChart();
        chart.FindComponent<SerieEditor>().Find("input").Change("Revenue");

        // The preview legend shows the series name followed by its type, Column.
        Assert.Contains("Revenue (Column)", chart.FindComponent<ChartFrame>().Markup);
    }

    [Theory]
    [InlineData(false, "", "Name field is empty")]
    [InlineData(false, "Customer dashboard", "Name does exist")]
    [InlineData(true, "", "Name field is empty")]
    [InlineData(true, "Sales overview", "Name does exist")]
    public void Save_refuses_an_empty_or_taken_name(bool user, string name, string error)
    {
        // new-dashboard is not a stored id, so the editor starts a new layout. An empty or already
        // used name is refused with a message in the save button area, and the store keeps its one
        // layout.
        var cut = RenderDashboard(user, "new-dashboard");
        cut.FindComponent<SfTextBox>().Find("input").Input(name);
        Button(cut, "Save").Click();

        Assert.Equal("* " + error, cut.Find(".save-button").TextContent.Trim());
        Assert.Equal([StoredId(user)], Layouts(user, Stored()).Select(x => x.Id));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Saving_again_under_the_same_id_keeps_the_position(bool user)
    {
        // A second layout is stored after the first. Saving the first under a new name replaces it
        // in place, so the order stays Renamed, Second and the first id is kept.
        Store(x => Layouts(user, x).Add(new GridLayoutModel(true) { LayoutName = "Second" }));
        var cut = RenderDashboard(user, StoredId(user));
        cut.FindComponent<SfTextBox>().Find("input").Input("Renamed");
        Button(cut, "Save").Click();

        var stored = Layouts(user, Stored());
        Assert.Equal(["Renamed", "Second"], stored.Select(x => x.LayoutName));
        Assert.Equal(StoredId(user), stored[0].Id);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Save_as_refuses_an_existing_name_even_the_dashboards_own(bool user)
    {
        var cut = RenderDashboard(user, StoredId(user));
        // Save As with the current name unchanged is refused, even though that name belongs to the
        // dashboard being copied.
        Button(cut, "Save As").Click();
        cut.Find(".sfs-dialog .btn-primary").Click();

        Assert.Contains("Name does exist", cut.Find(".sfs-dialog").TextContent);
        Assert.Equal([StoredId(user)], Layouts(user, Stored()).Select(x => x.Id));
    }

    [Fact]
    public void Save_as_makes_the_first_layout_list_of_a_solution_that_has_none()
    {
        // With no layout list at all, Save As has to create the list holding just the copy.
        Store(x => x.BusinessEntityGridLayouts = null);
        var cut = RenderDashboard(false, "new-dashboard");
        Button(cut, "Save As").Click();
        cut.Find(".sfs-dialog input").Input("Copy");
        cut.Find(".sfs-dialog .btn-primary").Click();

        Assert.Equal(["Copy"], Stored().BusinessEntityGridLayouts.Select(x => x.LayoutName));
    }

    [Fact]
    public void Business_entity_editor_with_no_layout_draws_no_grid()
    {
        // Rendered with no parameters, so the editor has no layout and draws no grid.
        var cut = Render<BusinessEntityGridEditorComponent>();

        Assert.Empty(cut.FindAll(".grid-layout"));
    }
}
