namespace Silver.Models.Template;

public interface IChangeTracker
{
    event Action Changed;

    bool HasChanges { get; }

    /// <summary>
    /// The tracker of the model that holds this one; marking bubbles up to it.
    /// </summary>
    IChangeTracker Parent { get; set; }

    void MarkChanged();

    void AcceptChanges();
}
