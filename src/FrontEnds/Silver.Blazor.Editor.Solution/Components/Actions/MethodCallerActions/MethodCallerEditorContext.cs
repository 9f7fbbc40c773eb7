using Silver.Models.Actions;

namespace Silver.Blazor.Editor.Components.Actions.MethodCallerActions;

/// <summary>
/// What MethodCallerActionPopupComponent hands to its EditorContent template: the caller action
/// being edited and the handler that takes the picked method.
/// </summary>
public class MethodCallerEditorContext
{
    public MethodCallerAction MethodCallerAction { get; set; }

    public bool IsBaseMethodCaller { get; set; }

    public Func<MethodAction, Task> OnMethodActionSelect { get; set; }

    /// <summary>
    /// Names of the method types to offer; null offers every method.
    /// </summary>
    public List<string> MethodTypes { get; set; }
}
