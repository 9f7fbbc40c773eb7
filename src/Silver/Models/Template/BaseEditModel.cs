using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Silver.Models.Template;

/// <summary>
/// A model whose edits mark its tracker changed. Child models assigned through Set are linked to
/// this tracker, so their edits bubble up.
/// </summary>
public abstract class BaseEditModel
{
    [JsonIgnore]
    public IChangeTracker ChangeTracker { get; } = new ChangeTracker();

    protected void Set<T>(ref T field, T value)
    {
        if (EqualityComparer<T>.Default.Equals(field, value)) return;
        Unlink(field);
        field = value;
        Link(value);
        ChangeTracker.MarkChanged();
    }

    protected void Link(object child)
    {
        if (child is BaseEditModel model) model.ChangeTracker.Parent = ChangeTracker;
    }

    protected void Unlink(object child)
    {
        if (child is BaseEditModel model && model.ChangeTracker.Parent == ChangeTracker) model.ChangeTracker.Parent = null;
    }

    // Loading goes through the setters; a loaded model starts without changes.
    [OnDeserialized]
    private void OnDeserialized(StreamingContext context) => ChangeTracker.AcceptChanges();
}
