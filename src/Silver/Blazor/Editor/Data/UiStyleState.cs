/*
 * Holds four flags, each starting true, that a UI can read and toggle through the IUiStyleState
 * interface this class implements.
 */
using Silver.Models.Dashboard.Grid;

namespace Silver.Blazor.Editor.Data;

public class UiStyleState() : IUiStyleState {
    public bool ShowGeneral { get; set; } = true;
    public bool ShowSizing { get; set; } = true;
    public bool ShowSpacing { get; set; } = true;
    public bool ShowBorder { get; set; } = true;
}

public interface IUiStyleState
{
    public bool ShowGeneral { get; set; }
    public bool ShowSizing { get; set; }
    public bool ShowBorder { get; set; }
    public bool ShowSpacing { get; set; }
}
