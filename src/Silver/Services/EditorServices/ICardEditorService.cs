using Silver.Models.Template;

namespace Silver.Services.EditorServices;

/// <summary>
/// The card designer's state: the selected element, the dragged element and the clipboard, and
/// the edits that move elements around a card's tree.
/// </summary>
public interface ICardEditorService
{
    /// <summary>
    /// The element selected for editing; null when none is.
    /// </summary>
    ICardControl EditCard { get; }

    /// <summary>
    /// The element being dragged; null when none is.
    /// </summary>
    ICardControl DraggedItem { get; set; }

    /// <summary>
    /// The copied or cut element; null until something is copied or cut.
    /// </summary>
    ICardControl ClipboardItem { get; }

    /// <summary>
    /// Raised with the newly selected element's id.
    /// </summary>
    event Action<Guid> OnEditCardControlSelect;

    /// <summary>
    /// Raised with the previously selected element's id (as a string) when the selection changes.
    /// </summary>
    event Action<string> OnEditCardDeselect;

    /// <summary>
    /// Selects the element (null selects none): raises OnEditCardDeselect for the previous one,
    /// then OnEditCardControlSelect for the new one.
    /// </summary>
    void SelectEditCard(ICardControl control);

    /// <summary>
    /// Keeps a copy of the element, with new ids, as the clipboard item.
    /// </summary>
    void CopyItem(ICardControl item, ICardContainer parent);

    /// <summary>
    /// Removes the element from its parent and keeps it as the clipboard item.
    /// </summary>
    void CutItem(ICardControl item, ICardContainer parent);

    /// <summary>
    /// Inserts a fresh copy of the clipboard item: into the target's Controls (Child, when the
    /// target is a container), next to the target in its parent (Before, After) or in the
    /// target's place (Replace).
    /// </summary>
    void Paste(ICardControl target, ICardContainer parent, CardPasteTypes pasteType);

    /// <summary>
    /// Moves the dragged element out of its parent (searched from root) to the end of the
    /// target's Controls. Nothing happens when the target lies in the dragged element's subtree.
    /// </summary>
    void MoveControl(ICardContainer root, ICardContainer target, ICardControl dragged);

    /// <summary>
    /// Moves the dragged element out of its parent (searched from root) into the target's parent,
    /// just before the target. Nothing happens when the target lies in the dragged element's
    /// subtree.
    /// </summary>
    void MoveBefore(ICardContainer root, ICardContainer target, ICardControl dragged);

    /// <summary>
    /// Sets AllowDrop on the container and on every container below it.
    /// </summary>
    void SetAllowDropDeep(ICardContainer container, bool allowDrop);

    /// <summary>
    /// The container whose Controls holds the card; null when the card is not in root's tree.
    /// </summary>
    ICardContainer FindCardsParent(BeCard root, TabContainer card);
}
