/*
 * Holds the card designer's editing state (the selected element, the dragged element and the
 * clipboard) and applies copy, cut, paste and drag moves to a card's tree of containers. Every
 * paste and move checks CanHold, which keeps tabs inside tab groups and keeps splitters and their
 * sides fixed. Moves also go through CanMove, which refuses to drop an element into itself or its
 * own subtree. Pasted elements are always clones made by a JSON round trip with fresh ids, so one
 * clipboard item can be pasted many times. When a cut or a replace removes the selected element or
 * one of its ancestors, the selection is cleared.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Silver.Models.Template;

namespace Silver.Services.EditorServices;

public class CardEditorService : ICardEditorService
{
    /// <summary>
    /// Auto writes "$type" where the runtime type differs from the declared one, so a clone comes
    /// back as the same concrete control. Null properties are left out, so in a clone they get
    /// whatever the type's constructor gives them.
    /// </summary>
    private static readonly JsonSerializerSettings copySettings = new()
    {
        TypeNameHandling = TypeNameHandling.Auto,
        NullValueHandling = NullValueHandling.Ignore
    };

    public ICardControl EditCard { get; private set; }
    public ICardControl DraggedItem { get; set; }
    public ICardControl ClipboardItem { get; private set; }

    public event Action<Guid> OnEditCardControlSelect;
    public event Action<string> OnEditCardDeselect;

    public void SelectEditCard(ICardControl control)
    {
        // EditCard is updated before either event fires, so handlers already see the new
        // selection. Selecting the element that is already selected still raises both events.
        var previous = EditCard;
        EditCard = control;

        if (previous != null)
        {
            OnEditCardDeselect?.Invoke(previous.ControlId.ToString());
        }
        // A cleared selection is raised with Guid.Empty, so the settings column empties too.
        OnEditCardControlSelect?.Invoke(control?.ControlId ?? Guid.Empty);
    }

    public void CopyItem(ICardControl item, ICardContainer parent)
    {
        if (item == null)
        {
            return;
        }
        // The copy is taken now, so later edits to the original do not reach the clipboard.
        ClipboardItem = Clone(item);
    }

    public void CutItem(ICardControl item, ICardContainer parent)
    {
        // The element is cut only when this parent holds it directly, not deeper down.
        if (item == null || parent?.Controls == null || !parent.Controls.Contains(item))
        {
            return;
        }

        parent.Controls.Remove(item);
        // The clipboard keeps the removed instance itself, with its ids; each paste clones it.
        ClipboardItem = item;

        // The settings column must not keep editing an element that left the card.
        if (EditCard != null && Contains(item, EditCard))
        {
            SelectEditCard(null);
        }
    }

    public void Paste(ICardControl target, ICardContainer parent, CardPasteTypes pasteType)
    {
        if (ClipboardItem == null || target == null)
        {
            return;
        }

        if (pasteType == CardPasteTypes.Child)
        {
            // For example, a TabContainer can be pasted as a child of a TabsContainer, but into no
            // other container. For Child, the parent argument is not used.
            if (target is ICardContainer container && CanHold(container, ClipboardItem))
            {
                container.Controls ??= new();
                container.Controls.Add(Clone(ClipboardItem));
            }
            return;
        }

        // Before, After and Replace all need a parent that directly holds the target.
        if (parent?.Controls == null || !CanHold(parent, ClipboardItem))
        {
            return;
        }

        var index = parent.Controls.IndexOf(target);
        if (index < 0)
        {
            return;
        }

        // Any other pasteType adds nothing.
        switch (pasteType)
        {
            case CardPasteTypes.Before:
                parent.Controls.Insert(index, Clone(ClipboardItem));
                break;
            case CardPasteTypes.After:
                // With the target at index 2, the copy lands at index 3. When the target is last,
                // Insert at Count appends.
                parent.Controls.Insert(index + 1, Clone(ClipboardItem));
                break;
            case CardPasteTypes.Replace:
                parent.Controls[index] = Clone(ClipboardItem);
                if (EditCard != null && Contains(target, EditCard))
                {
                    SelectEditCard(null);
                }
                break;
        }
    }

    public void MoveControl(ICardContainer root, ICardContainer target, ICardControl dragged)
    {
        if (!CanMove(root, target, dragged, target, out var oldParent))
        {
            return;
        }

        // The element is removed before it is added. When oldParent is the target, the element
        // just moves to the end of the same list.
        oldParent.Controls.Remove(dragged);
        target.Controls ??= new();
        target.Controls.Add(dragged);
    }

    public void MoveBefore(ICardContainer root, ICardContainer target, ICardControl dragged)
    {
        // This is null when the target is not under root, and CanMove then refuses the move.
        var newParent = FindParent(root, target);
        if (!CanMove(root, target, dragged, newParent, out var oldParent))
        {
            return;
        }

        oldParent.Controls.Remove(dragged);
        // IndexOf runs after the removal, so the shift is already counted. For example, dragging A
        // before C in [A,B,C] removes A to give [B,C], IndexOf(C) is 1, and the result is [B,A,C].
        newParent.Controls.Insert(newParent.Controls.IndexOf(target), dragged);
    }

    public void SetAllowDropDeep(ICardContainer container, bool allowDrop)
    {
        if (container == null)
        {
            return;
        }

        container.AllowDrop = allowDrop;
        // Only containers are set; plain controls in Controls are skipped.
        foreach (var child in container.Controls?.OfType<ICardContainer>() ?? Enumerable.Empty<ICardContainer>())
        {
            SetAllowDropDeep(child, allowDrop);
        }
    }

    public ICardContainer FindCardsParent(BeCard root, TabContainer card)
    {
        return FindParent(root, card);
    }

    /// <summary>
    /// The container below (or equal to) root whose Controls holds the control.
    /// </summary>
    private static ICardContainer FindParent(ICardContainer root, ICardControl control)
    {
        if (root?.Controls == null || control == null)
        {
            return null;
        }

        // Root's own list is checked before its children, depth-first in list order, so the first
        // container found wins.
        if (root.Controls.Contains(control))
        {
            return root;
        }

        foreach (var child in root.Controls.OfType<ICardContainer>())
        {
            var parent = FindParent(child, control);
            if (parent != null)
            {
                return parent;
            }
        }
        return null;
    }

    /// <summary>
    /// Whether control is item itself or lies in item's subtree.
    /// </summary>
    private static bool Contains(ICardControl item, ICardControl control)
    {
        // Identity is compared by reference, not by Equals.
        if (ReferenceEquals(item, control))
        {
            return true;
        }
        return item is ICardContainer container
            && (container.Controls?.Any(x => Contains(x, control)) ?? false);
    }

    /// <summary>
    /// A tab group holds only tabs and a tab only sits in a tab group; a splitter holds only its
    /// two sides, which never move.
    /// </summary>
    private static bool CanHold(ICardContainer container, ICardControl item)
    {
        if (container is SplitterContainer || item is SplitterSideContainer)
        {
            return false;
        }
        // Both sides must agree. A TabsContainer with a TabContainer gives true == true, so it is
        // allowed. A TabsContainer with any other control, or any other container with a
        // TabContainer, gives a mismatch and is refused.
        return (container is TabsContainer) == (item is TabContainer);
    }

    private static bool CanMove(ICardContainer root, ICardContainer target, ICardControl dragged, ICardContainer newParent, out ICardContainer oldParent)
    {
        oldParent = null;
        // Dropping an element into itself or its own subtree would detach the subtree from the
        // card.
        if (target == null || dragged == null || newParent == null || Contains(dragged, target))
        {
            return false;
        }

        oldParent = FindParent(root, dragged);
        return oldParent != null && CanHold(newParent, dragged);
    }

    /// <summary>
    /// A deep copy through JSON, with a new ControlId (and TabId) for every element in it.
    /// </summary>
    private static ICardControl Clone(ICardControl item)
    {
        // The declared type ICardControl makes Auto write the root's "$type", which the
        // deserialize below needs to build the concrete control from the interface.
        var json = JToken.Parse(JsonConvert.SerializeObject(item, typeof(ICardControl), copySettings));
        RenewIds(json);
        return JsonConvert.DeserializeObject<ICardControl>(json.ToString(Formatting.None), copySettings);
    }

    private static void RenewIds(JToken token)
    {
        if (token is JObject obj)
        {
            foreach (var property in obj.Properties().ToList())
            {
                // Every ControlId at any depth gets a new Guid, and its value is not searched
                // further.
                if (property.Name == nameof(ICardControl.ControlId))
                {
                    property.Value = Guid.NewGuid().ToString();
                }
                else if (property.Name == nameof(TabContainer.TabId) && property.Value.Type == JTokenType.String)
                {
                    property.Value = Guid.NewGuid().ToString();
                }
                else
                {
                    RenewIds(property.Value);
                }
            }
        }
        else if (token is JArray array)
        {
            foreach (var child in array)
            {
                RenewIds(child);
            }
        }
    }
}
