/*
 * Edits a grid link tile: a dynamic-variable textbox for NavigationUrl, a switch for IsButton, and
 * a ButtonStyleComponent for ButtonStyle that appears only while IsButton is true. Each control
 * writes directly into GridLinkItem. Toggling the switch runs its callback and re-renders, which
 * adds or removes the style section. The cascaded IsViewMode disables only the switch, not the
 * textbox or the style editor.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.Dashboard.Grid;
using Silver.Blazor.Editor.Components.General;
using Silver.Blazor.Editor.Components.General.SilverVariable;
using Syncfusion.Blazor.Buttons;


namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups
{
    public class GridLinkEditPopup : SilverSolutionComponentBase
    {
        [Parameter]
        public GridLinkItem GridLinkItem { get; set; }

        [CascadingParameter(Name = "IsViewMode")]
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Set true by EditNavigation and false by NavigationValidSubmit; rendering does not read
        /// it.
        /// </summary>
        private bool isNavigation = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(2, "style", "width:90%");
            builder.AddMarkupContent(3, "<label class=\"d-flex align-items-center\">Link:</label>\n    ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex align-items-center");
            builder.OpenComponent<SilverDynamicVariableTextbox>(6);
            // The textbox receives no Width, unlike the embedded editor, which sets 100%.
            builder.AddAttribute(7, "Text", GridLinkItem.NavigationUrl);
            builder.AddAttribute(8, "TextChanged", EventCallback.Factory.Create<string>(this, value => GridLinkItem.NavigationUrl = value));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(9, "\n\n");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", " mt-3 d-flex flex-column");
            builder.AddAttribute(12, "style", "width:90%");
            builder.AddMarkupContent(13, "<label class=\"d-flex align-items-center\">Show Button:</label>\n    ");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "d-flex align-items-center");
            builder.OpenComponent<SfSwitch<bool>>(16);
            builder.AddAttribute(17, "Disabled", IsViewMode);
            builder.AddAttribute(18, "Checked", GridLinkItem.IsButton);
            builder.AddAttribute(19, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => GridLinkItem.IsButton = value));
            builder.AddAttribute(20, "CheckedExpression", (Expression<Func<bool>>)(() => GridLinkItem.IsButton));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // The style section depends on the IsButton value as of this render. After
            // CheckedChanged updates the item, the re-render shows or drops it.
            if (GridLinkItem.IsButton)
            {
                // The conditional block keeps fixed sequence numbers 21 to 29, so the renderer can
                // tell the section is inserted or removed instead of mistaking it for other
                // content.
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", " mt-3 d-flex flex-column");
                builder.AddAttribute(23, "style", "width:90%");
                builder.AddMarkupContent(24, "<label class=\"d-flex align-items-center\">Button Style:</label>\n        ");
                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "d-flex align-items-center");
                builder.OpenComponent<ButtonStyleComponent>(27);
                // ButtonStyle is passed with no change callback, so this component gets no notice
                // when the style is edited.
                builder.AddAttribute(28, "ButtonStyle", GridLinkItem.ButtonStyle);
                // CustomText is always true here.
                builder.AddAttribute(29, "CustomText", true);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Only sets the flag; it reads nothing from its argument.
        /// </summary>
        private void EditNavigation(GridLinkItem linkItem)
        {
            this.isNavigation = true;
        }

        private void NavigationValidSubmit()
        {
            this.isNavigation = false;
            // Requests a re-render so the output reflects the cleared flag.
            base.StateHasChanged();
        }
    }
}
