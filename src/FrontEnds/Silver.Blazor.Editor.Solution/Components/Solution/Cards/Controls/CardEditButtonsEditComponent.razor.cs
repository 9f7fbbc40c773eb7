/*
 * Property panel for a CardEditButtons control: three check boxes switch its edit buttons, methods
 * and copy actions on or off, and a styling component edits its Style. Each check box is bound two
 * ways by hand: Checked passes the current flag, CheckedChanged writes the new value straight into
 * the model, and CheckedExpression names the bound property. CardEditButtons must be set before
 * rendering, since every element reads from it.
 */
namespace Silver.Blazor.Editor.Components.Solution.Cards.Controls
{
    using System;
    using System.Linq.Expressions;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Silver.Blazor.Editor.Components.Solution.Cards.Utils;
    using Silver.Models.EditModel.BusinessEntity;
    using Silver.Models.Template;
    using Syncfusion.Blazor.Buttons;

    public class CardEditButtonsEditComponent : SilverSolutionComponentBase
    {
        /// <summary>
        /// Hides the base member of the same name with a cascading value; the render code here
        /// never reads it.
        /// </summary>
        [CascadingParameter(Name = "BusinessEntity")] public new BusinessEntityEditModel BusinessEntity { get; set; }

        [Parameter] public CardEditButtons CardEditButtons { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");

            builder.OpenElement(1, "div");
            builder.AddMarkupContent(2, "<label>Include Edit buttons</label>");
            builder.OpenComponent<SfCheckBox<bool>>(3);
            // This Checked, CheckedChanged and CheckedExpression triple is what @bind-Checked
            // would generate, and the next two check boxes repeat it.
            builder.AddComponentParameter(4, "Checked", CardEditButtons.ShowEditButtons);
            builder.AddComponentParameter(5, "CheckedChanged", EventCallback.Factory.Create<bool>(this, (bool value) => CardEditButtons.ShowEditButtons = value));
            builder.AddComponentParameter(6, "CheckedExpression", (Expression<Func<bool>>)(() => CardEditButtons.ShowEditButtons));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(7, "div");
            builder.AddMarkupContent(8, "<label>Include Methods</label>");
            builder.OpenComponent<SfCheckBox<bool>>(9);
            builder.AddComponentParameter(10, "Checked", CardEditButtons.ShowMethods);
            builder.AddComponentParameter(11, "CheckedChanged", EventCallback.Factory.Create<bool>(this, (bool value) => CardEditButtons.ShowMethods = value));
            builder.AddComponentParameter(12, "CheckedExpression", (Expression<Func<bool>>)(() => CardEditButtons.ShowMethods));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddMarkupContent(14, "<label>Include CopyActions</label>");
            builder.OpenComponent<SfCheckBox<bool>>(15);
            builder.AddComponentParameter(16, "Checked", CardEditButtons.ShowCopyActions);
            builder.AddComponentParameter(17, "CheckedChanged", EventCallback.Factory.Create<bool>(this, (bool value) => CardEditButtons.ShowCopyActions = value));
            builder.AddComponentParameter(18, "CheckedExpression", (Expression<Func<bool>>)(() => CardEditButtons.ShowCopyActions));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(19, "div");
            builder.OpenComponent<StylingComponent>(20);
            // Passes the control's own Style object, so StylingComponent edits the card's style in
            // place.
            builder.AddComponentParameter(21, "UiStyle", CardEditButtons.Style);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
