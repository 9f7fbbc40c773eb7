/*
 * Emits a named CascadingValue<TValue> into a component's render tree. The three public methods
 * forward unchanged to one private builder. TValue is inferred from the value argument, so a call
 * with a string value builds a CascadingValue<string> without the caller writing the type.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace __Blazor.Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.GridLayoutItemEditPopup;

/// <summary>
/// The helper the Razor compiler writes for a .razor file, written by hand for
/// GridLayoutItemEditPopup.razor.cs: each renders a named CascadingValue.
/// </summary>
internal static class TypeInference
{
    public static void CreateCascadingValue_0<TValue>(RenderTreeBuilder builder, int seq, int seqName, string name, int seqValue, TValue value, int seqChild, RenderFragment child)
        => CreateCascadingValue(builder, seq, seqName, name, seqValue, value, seqChild, child);

    public static void CreateCascadingValue_1<TValue>(RenderTreeBuilder builder, int seq, int seqName, string name, int seqValue, TValue value, int seqChild, RenderFragment child)
        => CreateCascadingValue(builder, seq, seqName, name, seqValue, value, seqChild, child);

    public static void CreateCascadingValue_2<TValue>(RenderTreeBuilder builder, int seq, int seqName, string name, int seqValue, TValue value, int seqChild, RenderFragment child)
        => CreateCascadingValue(builder, seq, seqName, name, seqValue, value, seqChild, child);

    /// <summary>
    /// The sequence numbers are the render tree's frame numbers, which renders are diffed by, so
    /// each call site should pass fixed constants that differ from one another.
    /// </summary>
    private static void CreateCascadingValue<TValue>(RenderTreeBuilder builder, int seq, int seqName, string name, int seqValue, TValue value, int seqChild, RenderFragment child)
    {
        builder.OpenComponent<CascadingValue<TValue>>(seq);
        // A named cascade reaches only the cascading parameters that ask for this same Name.
        builder.AddComponentParameter(seqName, nameof(CascadingValue<TValue>.Name), name);
        builder.AddComponentParameter(seqValue, nameof(CascadingValue<TValue>.Value), value);
        builder.AddComponentParameter(seqChild, nameof(CascadingValue<TValue>.ChildContent), child);
        builder.CloseComponent();
    }
}
