// Stand-in for the Syncfusion Blazor library, written from this project's calls.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Inputs;

public class SliderTicks : ComponentBase
{
    [Parameter] public Placement Placement { get; set; }
    [Parameter] public double LargeStep { get; set; }
    [Parameter] public double SmallStep { get; set; }
    [Parameter] public bool ShowSmallTicks { get; set; }
}

public class SliderTooltip : ComponentBase
{
    [Parameter] public TooltipShowOn ShowOn { get; set; }
    [Parameter] public bool IsVisible { get; set; }
    [Parameter] public TooltipPlacement Placement { get; set; }
}

/// <summary>
/// This stub has only Default; Syncfusion's SliderType also has MinRange and Range.
/// </summary>
public enum SliderType { Default }

public enum Placement { Both }

public enum TooltipShowOn { Auto }

public enum TooltipPlacement { Before }

public enum ColorPickerMode { Picker }
