using System.Collections.ObjectModel;

namespace Silver.Models.Template;

public interface ICardContainer : ICardControl, IUiStyle
{
    ObservableCollection<ICardControl> Controls { get; set; }

    /// <summary>
    /// Whether the card tree shows the children.
    /// </summary>
    bool Expand { get; set; }

    string ContainerPlaceHolder { get; set; }

    /// <summary>
    /// The kind of container, added to its CSS classes.
    /// </summary>
    string Type { get; }

    bool AllowDrop { get; set; }

    bool AllowPaste { get; set; }
}
