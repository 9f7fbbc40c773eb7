/*
 * Renders a picker for the flex layout settings of a UiStyleBase: wrap, item alignment and content
 * justification. Each setting is shown as a row of small clickable lists that preview the layout.
 * Clicking a preview assigns a fixed value to Style.Wrap, Style.Alignment or Style.Justify, and
 * the re-render that follows marks the matching option as active. BuildRenderTree passes each
 * group's options to RenderSection as a RenderFragment, and RenderSection and RenderOption each
 * open a region so their inner sequence numbers can start at 0. Style is dereferenced without a
 * check and must be set before rendering.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Models.Template;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Utils;

public class FlexBoxPositioningComponent : SilverSolutionComponentBase
{
    /// <summary>
    /// Added without a value to every element this component emits, including those written as raw
    /// markup strings, so stylesheet rules keyed to the attribute match all of them.
    /// </summary>
    private const string ScopeAttribute = "b-z2gb7bspu1";

    [Parameter] public UiStyleBase Style { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Any Direction other than "h", including null, gets the vertical class.
        builder.AddAttribute(1, "class", "column " + (Style.Direction != "h" ? "vertical" : ""));
        builder.AddAttribute(2, ScopeAttribute);

        RenderSection(builder, 3, "title", "Wrap", options =>
        {
            // Wrap is a bool, so exactly one of these two options is active. Wrap previews use 8
            // items and the other groups use 3.
            RenderOption(options, 0, "flex-wrap", Style.Wrap, () => Style.Wrap = true, 8, "Wrap");
            RenderOption(options, 1, "flex-nowrap", !Style.Wrap, () => Style.Wrap = false, 8, "No Wrap");
        });

        RenderSection(builder, 4, "title mt-4", "Alignment", options =>
        {
            // Alignment and Justify are matched by string equality, so a value matching no option,
            // such as null, leaves the whole group without an active option. Only this first
            // option gets the "d-flex flex-column" wrapper class.
            RenderOption(options, 0, "align-items-start", Style.Alignment == "align-items-start", () => Style.Alignment = "align-items-start", 3, "Start", "d-flex flex-column");
            RenderOption(options, 1, "align-items-end", Style.Alignment == "align-items-end", () => Style.Alignment = "align-items-end", 3, "End");
            RenderOption(options, 2, "align-items-center", Style.Alignment == "align-items-center", () => Style.Alignment = "align-items-center", 3, "Center");
            RenderOption(options, 3, "align-items-baseline", Style.Alignment == "align-items-baseline", () => Style.Alignment = "align-items-baseline", 3, "BaseLine");
            RenderOption(options, 4, "align-items-stretch", Style.Alignment == "align-items-stretch", () => Style.Alignment = "align-items-stretch", 3, "Stretch");
        });

        RenderSection(builder, 5, "title mt-4", "Justify", options =>
        {
            RenderOption(options, 0, "justify-content-start", Style.Justify == "justify-content-start", () => Style.Justify = "justify-content-start", 3, "Start");
            RenderOption(options, 1, "justify-content-end", Style.Justify == "justify-content-end", () => Style.Justify = "justify-content-end", 3, "End");
            RenderOption(options, 2, "justify-content-center", Style.Justify == "justify-content-center", () => Style.Justify = "justify-content-center", 3, "Center");
            RenderOption(options, 3, "justify-content-between", Style.Justify == "justify-content-between", () => Style.Justify = "justify-content-between", 3, "Between");
            RenderOption(options, 4, "justify-content-around", Style.Justify == "justify-content-around", () => Style.Justify = "justify-content-around", 3, "Around");
            RenderOption(options, 5, "justify-content-evenly", Style.Justify == "justify-content-evenly", () => Style.Justify = "justify-content-evenly", 3, "Evenly");
        });

        builder.CloseElement();
    }

    /// <summary>
    /// Writes a title and the given options fragment inside a scoped container; titleClass lets
    /// later sections add "mt-4" spacing.
    /// </summary>
    private static void RenderSection(RenderTreeBuilder builder, int sequence, string titleClass, string title, RenderFragment options)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, ScopeAttribute);
        builder.AddMarkupContent(2, $"<div class=\"{titleClass}\" {ScopeAttribute}>{title}</div>");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "wrap-container");
        builder.AddAttribute(5, ScopeAttribute);
        // The fragment is invoked at this point, so the options are written inside the
        // wrap-container div.
        builder.AddContent(6, options);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders one preview. A ul's class combines "list", the listClass being offered and "active"
    /// when selected, and the ul holds itemCount empty li items, followed by a caption. For
    /// example, listClass "justify-content-between" with active true and itemCount 3 gives class
    /// "list justify-content-between active" and three li elements.
    /// </summary>
    private void RenderOption(RenderTreeBuilder builder, int sequence, string listClass, bool active, Action select, int itemCount, string label, string wrapperClass = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        // The class attribute is added only when a wrapper class is given; otherwise sequence 1 is
        // skipped, which the diff allows.
        if (wrapperClass != null)
        {
            builder.AddAttribute(1, "class", wrapperClass);
        }
        builder.AddAttribute(2, ScopeAttribute);
        builder.OpenElement(3, "ul");
        builder.AddAttribute(4, "class", "list " + listClass + " " + (active ? "active" : ""));
        // select runs on click, and because the callback is created on this component it triggers
        // a re-render that moves the "active" class.
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, select));
        builder.AddAttribute(6, ScopeAttribute);
        // Builds the li markup string by repeating it itemCount times; every li carries the scope
        // attribute itself.
        builder.AddMarkupContent(7, string.Concat(Enumerable.Repeat($"<li class=\"item\" {ScopeAttribute}></li>", itemCount)));
        builder.CloseElement();
        builder.AddMarkupContent(8, $"<div class=\"small-title\" {ScopeAttribute}>{label}</div>");
        builder.CloseElement();
        builder.CloseRegion();
    }
}
