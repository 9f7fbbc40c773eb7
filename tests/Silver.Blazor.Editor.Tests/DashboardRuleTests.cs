using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Silver.Models.Dashboard.Grid;
using Syncfusion.Blazor.Inputs;
using Xunit;

namespace Silver.Blazor.Editor.Tests;

/// <summary>
/// Both dashboard editors: track insert and delete, and the save rules.
/// </summary>
public class DashboardRuleTests : EditorTest
{
    private static string StoredId(bool user) => user ? "ud-sales" : "bd-customer";

    /// <summary>
    /// The toolbar cell of the 1-based column or row.
    /// </summary>
    private static IElement ToolCell(IRenderedComponent<IComponent> cut, bool column, int order) =>
        cut.FindAll(column ? ".tool-item-cell.is-row" : ".tool-item-cell:not(.is-row)")[order - 1];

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
        var expected = layout.LayoutItems.Select(x => Span(x, column)).Select(x => x.Item1 >= order ? (x.Item1 + 1, x.Item2 + 1) : x).ToList();

        ToolCell(cut, column, order).QuerySelector("button").Click();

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
        var kept = tracks.Where((_, i) => i != order - 1).ToList();

        ToolCell(cut, column, order).QuerySelector(".fa-trash").ParentElement.Click();

        Assert.Equal(kept, tracks);
        Assert.Equal(tracks.Count > 1, ToolCell(cut, column, 1).QuerySelector(".fa-trash") != null);
    }

    [Theory]
    [InlineData(false, "", "Name field is empty")]
    [InlineData(false, "Customer dashboard", "Name does exist")]
    [InlineData(true, "", "Name field is empty")]
    [InlineData(true, "Sales overview", "Name does exist")]
    public void Save_refuses_an_empty_or_taken_name(bool user, string name, string error)
    {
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
        Button(cut, "Save As").Click();
        cut.Find(".sfs-dialog .btn-primary").Click();

        Assert.Contains("Name does exist", cut.Find(".sfs-dialog").TextContent);
        Assert.Equal([StoredId(user)], Layouts(user, Stored()).Select(x => x.Id));
    }
}
