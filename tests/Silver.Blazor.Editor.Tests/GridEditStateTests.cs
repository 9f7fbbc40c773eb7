/*
 * Drives GridEditState directly, without rendering, on a tile spanning columns 2-4 and rows 2-4 of
 * an empty layout. Each test first arms a drag or drop with the tile and a kind string. It then
 * reports the hovered or dropped tracks and reads the tile's edges or the layout's items.
 */
using Silver.Blazor.Editor.Data;
using Silver.Models.Dashboard.Grid;
using Xunit;

namespace Silver.Blazor.Editor.Tests;

/// <summary>
/// The drag rules of a grid dashboard: moving, resizing by a corner, dropping a new tile.
/// </summary>
public class GridEditStateTests
{
    private readonly GridTextItem item = new() { ColumnStart = 2, ColumnEnd = 4, RowStart = 2, RowEnd = 4 };
    private readonly GridLayoutModel layout = new();

    private static GridCellTemplateModel Track(int orderNumber) => new() { OrderNumber = orderNumber };

    private static string Edges(IGridBaseLayoutItem x) => $"{x.ColumnStart}-{x.ColumnEnd} {x.RowStart}-{x.RowEnd}";

    [Theory]
    [InlineData(1, 1, "1-3 1-3")]
    [InlineData(4, 3, "4-6 3-5")]
    public async Task Move_keeps_the_span_with_its_top_left_corner_on_the_hovered_cell(int column, int row, string edges)
    {
        var state = new GridEditState(layout);
        await state.SetDrag(item, "move");
        // Moving to column 4, row 3 sets the starts to 4 and 3 and the ends to 6 and 5, so the
        // two-track span is kept.
        await state.DraggedItemOver(Track(column), Track(row));

        Assert.Equal(edges, Edges(item));
    }

    /// <summary>
    /// Each axis is clamped on its own: with te at column 2, row 4 the column end drops to 3, but
    /// row start 4 would meet row end 4, so the row stays 2-4.
    /// </summary>
    [Theory]
    [InlineData("be", 4, 5, "2-5 2-6")]
    [InlineData("te", 5, 1, "2-6 1-4")]
    [InlineData("bs", 1, 4, "1-4 2-5")]
    [InlineData("ts", 3, 3, "3-4 3-4")]
    [InlineData("be", 1, 1, "2-4 2-4")]
    [InlineData("ts", 4, 4, "2-4 2-4")]
    [InlineData("te", 2, 4, "2-3 2-4")]
    public async Task Corner_resize_changes_only_its_two_edges_and_keeps_at_least_one_track(string corner, int column, int row, string edges)
    {
        var state = new GridEditState(layout);
        await state.SetDrag(item, corner);
        await state.DraggedItemOver(Track(column), Track(row));

        Assert.Equal(edges, Edges(item));
    }

    [Theory]
    [InlineData("newItem", "3-4 2-3")]
    [InlineData("move", "")]
    public async Task Only_a_new_item_drop_adds_a_tile_covering_the_dropped_cell(string dragType, string added)
    {
        var state = new GridEditState(layout);
        await state.SetDropItem(item, dragType);
        // Here the first track sets the row and the second sets the column, the reverse of
        // DraggedItemOver, which gives rows 2-3 and columns 3-4.
        await state.OnDropItem(Track(2), Track(3));

        Assert.Equal(added, string.Join(";", layout.LayoutItems.Select(Edges)));
    }
}
