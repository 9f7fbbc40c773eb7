/*
 * Code-behind for a Blazor component that takes a UiStyleBase and a set of boolean Show flags from
 * its parent, and gets an IUiStyleState through dependency injection.
 */
using Microsoft.AspNetCore.Components;
using Silver.Blazor.Editor.Components.General.BasementCalls;
using Silver.Blazor.Editor.Components.General.UiEditor;
using Silver.Blazor.Editor.Data;
using Silver.Models.Template;
using Silver.Models.ViewModels;
using Syncfusion.Blazor.DropDowns;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Utils
{
    public partial class StylingComponent
    {
        [Parameter]
        public UiStyleBase UiStyle { get; set; }

        /// <summary>
        /// Set by the dependency injection container rather than by the parent.
        /// </summary>
        [Inject]
        IUiStyleState uiState { get; set; }

        /// <summary>
        /// Off unless the parent sets it, unlike the other Show flags, which default to true.
        /// </summary>
        [Parameter]
        public bool ShowColumn { get; set; } = false;

        [Parameter]
        public bool ShowPadding { get; set; } = true;

        [Parameter]
        public bool ShowMargin { get; set; } = true;

        [Parameter]
        public bool ShowBorders { get; set; } = true;

        [Parameter]
        public bool ShowWidth { get; set; } = true;

        [Parameter]
        public bool ShowHeight { get; set; } = true;

        /// <summary>
        /// Adds nothing to the base behaviour, and Blazor assigns the parameters before calling it.
        /// </summary>
        protected override void OnParametersSet()
        {
            base.OnParametersSet();
        }
    }
}
