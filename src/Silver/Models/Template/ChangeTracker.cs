/*
 * Holds a changed flag; marking raises Changed, then marks the parent tracker, so marks climb the
 * chain.
 */
namespace Silver.Models.Template;

public class ChangeTracker : IChangeTracker
{
    public event Action Changed;

    public bool HasChanges { get; private set; }

    public IChangeTracker Parent { get; set; }

    public void MarkChanged()
    {
        HasChanges = true;
        Changed?.Invoke();
        Parent?.MarkChanged();
    }

    /// <summary>
    /// Clears only this flag; parents and children keep theirs, and no event fires.
    /// </summary>
    public void AcceptChanges() => HasChanges = false;
}
