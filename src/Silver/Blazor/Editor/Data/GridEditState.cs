/*
 * Tracks one drag on a grid layout: an existing item being moved or resized, a new item waiting to
 * be placed, and a mode string shared by both. Callers register the item with SetDrag or
 * SetDropItem first. DraggedItemOver then rewrites the dragged item's bounds for that mode as it
 * crosses cells, while OnDropItem gives a new item a one-cell span and adds it to GridLayout.
 */
using Silver.Models.Dashboard.Grid;

namespace Silver.Blazor.Editor.Data;

public class GridEditState
{
    public Action<string> OnDragAction { get; set; }

    public Action<string> OnNewItemDrop { get; set; }

    public string DragType { get; set; }

    public IGridBaseLayoutItem DraggedItem { get; private set; }

    public IGridBaseLayoutItem  DropItem { get; private set; }

    public GridEditState(GridLayoutModel gridLayout)
    {
        GridLayout = gridLayout;
    }

    public GridLayoutModel GridLayout { get; set; }

    public async Task DraggedItemOver(IGridTemplateModel column, IGridTemplateModel row)
    {
        if (DraggedItem != null)
        {
            // Nothing happens until SetDrag has set DraggedItem; an unmatched mode leaves the
            // bounds alone but still fires OnDragAction.
            switch (DragType)
            {
                case "move":
                    // need this calculation as adding item to end row and column increase it by 1 which means initial resize becomes larger
                    var columnSize = DraggedItem.ColumnEnd - DraggedItem.ColumnStart;
                    // Example: columns 2 to 4 (span 2) dragged over column 5 become 5 to 7; rows
                    // shift the same way.
                    DraggedItem.ColumnStart = column.OrderNumber;
                    DraggedItem.ColumnEnd = DraggedItem.ColumnStart + columnSize;
                    var rowSize = DraggedItem.RowEnd - DraggedItem.RowStart;
                    DraggedItem.RowStart = row.OrderNumber;
                    DraggedItem.RowEnd = DraggedItem.RowStart + rowSize;
                    break;
                case "be":
                    // Resize the item by changing the end column and row only
                    await Task.WhenAll(
                        SetBottom(row),
                        SetEnd(column)
                    );
                    break;

                case "te":
                    await Task.WhenAll(
                        SetTop(row),
                        SetEnd(column)
                    );
                    break;

                case "bs":
                    await Task.WhenAll(
                        SetBottom(row),
                        SetStart(column)
                    );
                    break;

                case "ts":
                    await Task.WhenAll(
                        SetTop(row),
                        SetStart(column)
                    );
                    break;
                    
                case "newItem":
                    // do nothing
                    break;
            }

            OnDragAction?.Invoke(DraggedItem.Id);
        }
    }
    
    public async Task OnDropItem(IGridTemplateModel row, IGridTemplateModel column)
    {
        // Arguments are row then column, the reverse of DraggedItemOver. The item is placed only
        // in newItem mode with an item from SetDropItem, and it fills one cell: column 3, row 2
        // gives columns 3 to 4 and rows 2 to 3.
        if (DragType == "newItem" && DropItem != null)
        {
            DropItem.ColumnStart = column.OrderNumber;
            DropItem.ColumnEnd = column.OrderNumber + 1;
            DropItem.RowStart = row.OrderNumber;
            DropItem.RowEnd = row.OrderNumber + 1;
            
            GridLayout.LayoutItems.Add(DropItem);
            OnDragAction?.Invoke(DropItem.Id);
            OnNewItemDrop?.Invoke(DropItem.Id);
        }
    }

    /// <summary>
    /// SetDrag and SetDropItem both overwrite the shared DragType, so the latest call decides the
    /// mode; neither clears the other item.
    /// </summary>
    public async Task SetDrag(IGridBaseLayoutItem layoutItem, string type)
    {
        DraggedItem = layoutItem;
        DragType = type;

    }

    public async Task SetDropItem(IGridBaseLayoutItem layoutItem, string type)
    {
        DropItem = layoutItem;
        DragType = type;

    }

    /// <summary>
    /// End bounds are exclusive, hence OrderNumber + 1. The change is kept only if the item stays
    /// at least one column wide: with ColumnStart 3, hovering column 2 gives 3, which is not above
    /// 3, so nothing changes.
    /// </summary>
    public async Task SetEnd(IGridTemplateModel column)
    {
        var dropColumn = column.OrderNumber + 1;
        
        if (dropColumn > DraggedItem.ColumnStart)
        {
            DraggedItem.ColumnEnd = dropColumn;
        }

    }
    
    /// <summary>
    /// Start takes the column number as is and is kept only while it stays below ColumnEnd.
    /// </summary>
    public async Task SetStart(IGridTemplateModel column)
    {
        var dropColumn = column.OrderNumber;
        
        if (dropColumn < DraggedItem.ColumnEnd)
        {
            DraggedItem.ColumnStart = dropColumn;
        }

    }
    
    public async Task SetTop(IGridTemplateModel row)
    {
        var dropRow = row.OrderNumber;
        
        if (dropRow < DraggedItem.RowEnd)
        {
            DraggedItem.RowStart = dropRow;
        }

    }
    
    /// <summary>
    /// Same rule as SetEnd, applied to rows: RowEnd becomes OrderNumber + 1 only when that is above
    /// RowStart.
    /// </summary>
    public async Task SetBottom(IGridTemplateModel row)
    {
        var dropRow = row.OrderNumber + 1;
        
        if (dropRow > DraggedItem.RowStart)
        {
            DraggedItem.RowEnd = dropRow;
        }

    }
}
