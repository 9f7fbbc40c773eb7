/*
 * Keeps a container's Controls collection and its change tracker in step. The setter moves the
 * CollectionChanged handler and the links from the old collection to the new one. ControlsChanged
 * does the same for items added or removed later, and either path then marks the container
 * changed.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Newtonsoft.Json;

namespace Silver.Models.Template;

/// <summary>
/// Base of every container. A control that enters Controls is linked to this container's tracker,
/// and every change of Controls marks it changed.
/// </summary>
public abstract class BaseContainer : BaseCardWithStyle, ICardContainer
{
    private ObservableCollection<ICardControl> controls;
    private string containerPlaceHolder = "Right-click to add controls";

    protected BaseContainer()
    {
        Controls = new();
        // Setting Controls above marked the container changed, so the empty starting collection
        // counts as unchanged only after this call.
        ChangeTracker.AcceptChanges();
    }

    public ObservableCollection<ICardControl> Controls
    {
        get => controls;
        set
        {
            // Assigning the same collection again returns here, so the handler is not added twice
            // and nothing is marked changed.
            if (controls == value) return;
            if (controls != null)
            {
                controls.CollectionChanged -= ControlsChanged;
                foreach (var control in controls) Unlink(control);
            }
            controls = value;
            if (controls != null)
            {
                controls.CollectionChanged += ControlsChanged;
                foreach (var control in controls) Link(control);
            }
            ChangeTracker.MarkChanged();
        }
    }

    public bool Expand { get; set; } = true;

    public string ContainerPlaceHolder { get => containerPlaceHolder; set => Set(ref containerPlaceHolder, value); }

    [JsonIgnore]
    public string Type => GetType().Name;

    [JsonIgnore]
    public bool AllowDrop { get; set; } = true;

    [JsonIgnore]
    public bool AllowPaste { get; set; } = true;

    private void ControlsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.OldItems != null) foreach (var control in e.OldItems) Unlink(control);
        if (e.NewItems != null) foreach (var control in e.NewItems) Link(control);
        ChangeTracker.MarkChanged();
    }
}
