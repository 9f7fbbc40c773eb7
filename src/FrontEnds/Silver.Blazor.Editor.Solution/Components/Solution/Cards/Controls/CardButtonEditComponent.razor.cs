/*
 * Renders an editor for one CardButton. It shows a dropdown of action modes and a Default/Custom
 * style toggle, and only when Custom is chosen it adds icon, text and styling inputs that write
 * straight to the button's properties. Each input writes back through an EventCallback created on
 * this component, so every change causes a re-render that reads CardButton again and shows or
 * hides the custom section. The render tree is built by hand, and RenderIconInput opens a region
 * so the before and after icon rows can reuse the same inner sequence numbers. CardButton is
 * dereferenced without a null check, so it must be set before the first render.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Components.Solution.Cards.Utils;
using Silver.BusinessControllers;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.Template;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Controls;

public class CardButtonEditComponent : SilverSolutionComponentBase
{
    [CascadingParameter(Name = "BusinessEntity")]
    public BusinessEntityEditModel BusinessEntity { get; set; }

    [CascadingParameter(Name = "SilverBc")]
    public SilverBusinessController SilverBc { get; set; }

    /// <summary>
    /// The button being edited; every input below reads from and assigns to this same instance in
    /// place.
    /// </summary>
    [Parameter]
    public CardButton CardButton { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");

        builder.OpenElement(1, "div");
        builder.AddMarkupContent(2, "<label>Action Type</label>");
        // The options come from CardButton.GetModesList(). Value, ValueChanged and ValueExpression
        // together form a two-way binding to CardButton.Action, and ValueExpression tells the
        // dropdown which property it is bound to.
        builder.OpenComponent<SfDropDownList<string, string>>(3);
        builder.AddComponentParameter(4, "DataSource", (IEnumerable<string>)CardButton.GetModesList());
        builder.AddComponentParameter(5, "Value", CardButton.Action);
        builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<string>(this, value => CardButton.Action = value));
        builder.AddComponentParameter(7, "ValueExpression", (Expression<Func<string>>)(() => CardButton.Action));
        // The child content holds only an empty DropDownListEvents component. Its sequence numbers
        // start again at 0 because the fragment is built in its own frame scope.
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(events =>
        {
            events.OpenComponent<DropDownListEvents<string, string>>(0);
            events.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddMarkupContent(11, "<label>Style</label>");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "d-flex");
        builder.OpenElement(14, "button");
        // A button gets the "active" class when it matches DefaultStyle. The two conditions are
        // opposites, so exactly one of the two buttons is marked at a time.
        builder.AddAttribute(15, "class", "btn btn-outline-secondary " + (CardButton.DefaultStyle ? "active" : ""));
        // The click only sets the flag; the re-render after the callback then adds or removes the
        // custom block below.
        builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CardButton.DefaultStyle = true));
        builder.AddContent(17, "Default");
        builder.CloseElement();
        builder.OpenElement(18, "button");
        builder.AddAttribute(19, "class", "btn btn-outline-secondary " + (!CardButton.DefaultStyle ? "active" : ""));
        builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CardButton.DefaultStyle = false));
        builder.AddContent(21, "Custom");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Custom-only fields. They use fixed sequence numbers from 30 to 53, so the diff can
        // insert or drop the whole block cleanly when DefaultStyle flips.
        if (!CardButton.DefaultStyle)
        {
            // The before-icon row sits at sequence 30 and the after-icon row at 50. The region
            // that RenderIconInput opens keeps their identical inner numbers apart.
            RenderIconInput(builder, 30, "Before Icon", CardButton.BeforeIcon, value => CardButton.BeforeIcon = value, () => CardButton.BeforeIcon);

            builder.OpenElement(31, "div");
            builder.AddMarkupContent(32, "<label>Text</label>");
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "d-flex");
            builder.OpenComponent<SfTextBox>(35);
            builder.AddComponentParameter(36, "Placeholder", "Text is empty");
            builder.AddComponentParameter(37, "Value", CardButton.Text);
            builder.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<string>(this, value => CardButton.Text = value));
            builder.AddComponentParameter(39, "ValueExpression", (Expression<Func<string>>)(() => CardButton.Text));
            builder.CloseComponent();
            builder.OpenElement(40, "button");
            builder.AddAttribute(41, "class", "btn btn-sm");
            // Resets Text to null rather than an empty string; the button label calls this
            // "default text".
            builder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CardButton.Text = null));
            builder.AddContent(43, "Use default text");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            RenderIconInput(builder, 50, "After Icon", CardButton.AfterIcon, value => CardButton.AfterIcon = value, () => CardButton.AfterIcon);

            builder.OpenElement(51, "div");
            builder.OpenComponent<StylingComponent>(52);
            // Style is read through the BaseCardWithStyle view of the button and passed to the
            // nested styling editor.
            builder.AddComponentParameter(53, "UiStyle", ((BaseCardWithStyle)CardButton).Style);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Renders a labelled row with a text box and an icon picker that both call the same setValue,
    /// so typing an icon name and picking one update the same property. value is the text shown
    /// now, and valueExpression names the bound property for the text box. Everything is wrapped in
    /// a region at sequence, so the inner numbers 0 to 10 stay scoped to each call.
    /// </summary>
    private void RenderIconInput(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddMarkupContent(1, $"<label>{label}</label>");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "d-flex");
        builder.OpenComponent<SfTextBox>(4);
        builder.AddComponentParameter(5, "Value", value);
        builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create(this, setValue));
        builder.AddComponentParameter(7, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.OpenComponent<General.IconPicker.IconPicker>(8);
        builder.AddComponentParameter(9, "OverFlow", true);
        builder.AddComponentParameter(10, "IconPicked", EventCallback.Factory.Create(this, setValue));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }
}
