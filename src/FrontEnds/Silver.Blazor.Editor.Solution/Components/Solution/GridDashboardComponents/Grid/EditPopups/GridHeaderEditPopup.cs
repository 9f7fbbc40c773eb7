/*
 * Shows a method picker for a grid tile's source method and records the chosen method's id.
 * MethodCallerActionPopupComponent receives the current SourceMethodAction and an EditorContent
 * template that renders MethodCallerActionEditComponent from the context the popup supplies. On
 * selection, SourceMethodSelected makes sure a MethodCallerAction exists, copies the action's
 * ActionId into MethodId, and then raises OnMethodSelected.
 */
using Silver.Models.Dashboard.Grid;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.Actions;
using Silver.Blazor.Editor.Components.General;
using Silver.Blazor.Editor.Components.Actions.MethodCallerActions;

namespace Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid.EditPopups
{
    public class GridHeaderEditPopup : SilverSolutionComponentBase
    {
        [Parameter]
        public GridSourceBaseItem SourceBaseItem { get; set; }

        [Parameter]
        public EventCallback OnMethodSelected { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", " mt-3 mb-3 d-flex");
            builder.AddAttribute(2, "style", "width:90%");
            builder.AddMarkupContent(3, "<div class=\"d-flex align-items-center\">Select Method:</div>\n    ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex align-items-center ms-2");
            builder.OpenComponent<MethodCallerActionPopupComponent>(6);
            builder.AddAttribute(7, "ShowClearButton", true);
            builder.AddAttribute(8, "ReturnAllVariables", true);
            // This stays null until the first pick, because SourceMethodSelected creates the
            // action object only then.
            builder.AddAttribute(9, "MethodCallerAction", SourceBaseItem.SourceMethodAction);
            builder.AddAttribute(10, "OnMethodActionSelect", EventCallback.Factory.Create<MethodAction>(this, methodAction => SourceMethodSelected(methodAction)));
            // A template rather than fixed content. The popup decides when to render the editor
            // and passes it a context carrying the action, the base-caller flag, the method types
            // and the selection handler.
            builder.AddAttribute(11, "EditorContent", (RenderFragment<MethodCallerEditorContext>)(editorContext => editorBuilder =>
            {
                editorBuilder.OpenComponent<MethodCallerActionEditComponent>(12);
                editorBuilder.AddAttribute(13, "MethodCallerAction", editorContext.MethodCallerAction);
                editorBuilder.AddAttribute(14, "IsBaseMethodCaller", editorContext.IsBaseMethodCaller);
                // Wrapping the context's handler with this as receiver makes this component
                // re-render after a selection made inside the editor.
                editorBuilder.AddAttribute(15, "OnMethodActionSelect", EventCallback.Factory.Create<MethodAction>(this, editorContext.OnMethodActionSelect));
                editorBuilder.AddAttribute(16, "MethodTypes", editorContext.MethodTypes);
                editorBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        private async Task SourceMethodSelected(MethodAction methodAction)
        {
            // ??= creates the action on the first pick and keeps an existing one, so any other
            // settings already on it survive.
            SourceBaseItem.SourceMethodAction ??= new MethodCallerAction();
            SourceBaseItem.SourceMethodAction.MethodId = methodAction.ActionId;
            // Raised after MethodId is set, so the parent sees the updated item when it handles
            // the event.
            await OnMethodSelected.InvokeAsync();
        }
    }
}
