// Stand-in for the Syncfusion Blazor library, written from this project's calls.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Navigations;

public class TabItems : ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
}

public class TabEvents : ComponentBase
{
    [CascadingParameter] SfTab Tab { get; set; }
    [Parameter] public EventCallback<SelectingEventArgs> Selecting { get; set; }

    protected override void OnInitialized() => Tab.Events = this;
}

public class SelectingEventArgs
{
    public bool IsSwiped { get; set; }
    public bool Cancel { get; set; }
    public int SelectingIndex { get; set; }
}

/// <summary>Animation settings are accepted; the stand-in switches tabs without animation.</summary>
public class TabAnimationSettings : ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }
}

public class TabAnimationNext : ComponentBase
{
    [Parameter] public int Duration { get; set; }
    [Parameter] public AnimationEffect Effect { get; set; }
}

public class TabAnimationPrevious : TabAnimationNext
{
}

/// <summary>
/// This stub has only Top and Bottom; Syncfusion's HeaderPosition also has Left and Right.
/// </summary>
public enum HeaderPosition { Top, Bottom }

public enum OverflowMode { Scrollable, Popup }

/// <summary>
/// This stub has only Dynamic; Syncfusion's ContentLoad also has Init and Demand.
/// </summary>
public enum ContentLoad { Dynamic }

public enum AnimationEffect { None, SlideLeftIn, SlideRightIn, FadeIn, FadeOut, FadeZoomIn, FadeZoomOut, ZoomIn, ZoomOut }

public class MenuEvents<TItem> : ComponentBase
{
    [CascadingParameter] SfContextMenu<TItem> Menu { get; set; }
    [Parameter] public EventCallback<MenuEventArgs<TItem>> ItemSelected { get; set; }
    [Parameter] public EventCallback<BeforeOpenCloseMenuEventArgs<TItem>> OnOpen { get; set; }

    protected override void OnInitialized() => Menu.Events = this;
}

public class MenuTemplates<TItem> : ComponentBase
{
    [CascadingParameter] SfContextMenu<TItem> Menu { get; set; }
    [Parameter] public RenderFragment<TItem> Template { get; set; }

    protected override void OnInitialized() => Menu.Templates = this;
}

public class MenuItems : ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
}

/// <summary>
/// A menu entry, built in code or written as markup inside MenuItems. Its properties are plain
/// (set from markup by name) because code sets them too.
/// </summary>
public class MenuItem : IComponent
{
    [CascadingParameter] IRegister Menu { get; set; }
    public string Id { get; set; }
    public string Text { get; set; }
    public string IconCss { get; set; }
    public List<MenuItem> Items { get; set; }

    void IComponent.Attach(RenderHandle renderHandle)
    {
    }

    Task IComponent.SetParametersAsync(ParameterView parameters)
    {
        StandIn.Set(this, parameters);
        Menu?.Add(this);
        return Task.CompletedTask;
    }
}

public class MenuEventArgs<T>
{
    public T Item { get; set; }
}

/// <summary>
/// This stub's class is empty; Syncfusion's BeforeOpenCloseMenuEventArgs carries Cancel, Items and
/// further fields.
/// </summary>
public class BeforeOpenCloseMenuEventArgs<T>
{
}
