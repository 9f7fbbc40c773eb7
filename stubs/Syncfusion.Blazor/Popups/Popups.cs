// Stand-in for the Syncfusion Blazor library, written from this project's calls.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Popups;

public class DialogEvents : ComponentBase
{
    [CascadingParameter] SfDialog Dialog { get; set; }
    [Parameter] public EventCallback<BeforeCloseEventArgs> OnClose { get; set; }
    [Parameter] public EventCallback<OverlayModalClickEventArgs> OnOverlayModalClick { get; set; }

    protected override void OnInitialized() => Dialog.Events = this;
}

public class BeforeCloseEventArgs
{
}

public class OverlayModalClickEventArgs
{
}

public class DialogOptions
{
    public DialogButtonOptions PrimaryButtonOptions { get; set; }
}

public class DialogButtonOptions
{
    public string Content { get; set; }
}

/// <summary>
/// Asks the user to confirm; an SfDialogProvider in the layout shows the question. Registered by the
/// app as a scoped service.
/// </summary>
public class SfDialogService
{
    TaskCompletionSource<bool> answer;

    internal event Action Changed;
    internal string Title { get; private set; }
    internal string Content { get; private set; }
    internal string OkText { get; private set; }
    internal bool Open => answer != null;

    /// <summary>True when the user chooses the primary (OK) button; a newer question answers false.</summary>
    public Task<bool> ConfirmAsync(string content, string title, DialogOptions options = null)
    {
        answer?.TrySetResult(false);
        answer = new TaskCompletionSource<bool>();
        (Content, Title, OkText) = (content, title, options?.PrimaryButtonOptions?.Content ?? "OK");
        Changed?.Invoke();
        return answer.Task;
    }

    internal void Answer(bool ok)
    {
        var pending = answer;
        answer = null;
        Changed?.Invoke();
        pending?.TrySetResult(ok);
    }
}
