// Stand-in for the Syncfusion Blazor library, written from this project's calls.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Layouts;

public class SplitterPanes : ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
}

public class SplitterEvents : ComponentBase
{
    [CascadingParameter] SfSplitter Splitter { get; set; }
    [Parameter] public EventCallback<ResizingEventArgs> OnResizeStop { get; set; }

    protected override void OnInitialized() => Splitter.Events = this;
}

public class ResizingEventArgs
{
    /// <summary>Pixel sizes of the two panes beside the dragged bar.</summary>
    public double[] PaneSize { get; set; }
}

public enum Orientation { Horizontal, Vertical }
