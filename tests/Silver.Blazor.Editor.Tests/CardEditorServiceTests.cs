/*
 * Unit-tests CardEditorService's copy, cut, paste and move on plain model objects, with no
 * rendering. xUnit builds a fresh service and tree for each test, so no test sees another's edits.
 * Describe turns the tree into the bracketed form used in every assertion, and Ids flattens all
 * control ids so uniqueness can be checked.
 */
using Silver.Models.Template;
using Silver.Services.EditorServices;
using Xunit;

namespace Silver.Blazor.Editor.Tests;

/// <summary>
/// The card tree edits: a card holding a container "(a1 ())" with a property and an empty
/// container, then the properties B and C and an empty container.
/// </summary>
public class CardEditorServiceTests
{
    private readonly CardEditorService service = new();
    private readonly BeCard root = new();
    private readonly BeContainer a = new();
    private readonly BeContainer inner = new();
    private readonly BepCard b = Property("B");
    /// <summary>
    /// d is the empty top-level container that serves as a paste and move target.
    /// </summary>
    private readonly BeContainer d = new();

    public CardEditorServiceTests()
    {
        a.Controls = [Property("a1"), inner];
        root.Controls = [a, b, Property("C"), d];
    }

    private static BepCard Property(string name) => new() { PropertyName = name };

    /// <summary>
    /// Properties by name, containers as their children in brackets.
    /// </summary>
    private static string Describe(ICardControl control) => control switch
    {
        BepCard property => property.PropertyName,
        ICardContainer container => "(" + string.Join(" ", container.Controls.Select(Describe)) + ")",
        _ => "?"
    };

    /// <summary>
    /// Depth-first: a container's id comes before the ids of its children.
    /// </summary>
    private static IEnumerable<Guid> Ids(ICardControl control) =>
        control is ICardContainer container ? container.Controls.SelectMany(Ids).Prepend(control.ControlId) : [control.ControlId];

    [Theory]
    [InlineData(CardPasteTypes.Child, "((a1 () X) B C ())")]
    [InlineData(CardPasteTypes.Before, "((a1 ()) X B C ())")]
    [InlineData(CardPasteTypes.After, "((a1 ()) B X C ())")]
    [InlineData(CardPasteTypes.Replace, "((a1 ()) X C ())")]
    public void Paste_puts_the_clipboard_item_into_before_after_or_in_place_of_the_target(CardPasteTypes pasteType, string tree)
    {
        // The copied control has no parent. Child pastes into container a, and the other types act
        // on B, so Replace drops B and puts X in its place.
        service.CopyItem(Property("X"), null);
        service.Paste(pasteType == CardPasteTypes.Child ? a : b, root, pasteType);

        Assert.Equal(tree, Describe(root));
    }

    [Fact]
    public void Cut_removes_the_item_and_keeps_it_to_paste()
    {
        service.CutItem(a, root);

        Assert.Equal("(B C ())", Describe(root));
        // Cut keeps the very same instance on the clipboard instead of a copy.
        Assert.Same(a, service.ClipboardItem);
    }

    [Fact]
    public void Copy_pastes_with_new_ids_for_every_element()
    {
        service.CopyItem(a, root);
        // Pasting one copy twice gives two (a1 ()) subtrees. The tree's ids still all differ
        // afterwards, nested ones included, so each paste copies the clipboard with new ids.
        service.Paste(d, root, CardPasteTypes.Child);
        service.Paste(d, root, CardPasteTypes.Child);

        Assert.Equal("((a1 ()) B C ((a1 ()) (a1 ())))", Describe(root));
        Assert.Equal(Ids(root).Count(), Ids(root).Distinct().Count());
    }

    [Theory]
    [InlineData(false, true, "((a1 ()) B C ())")]
    [InlineData(true, true, "((a1 ()) B C ())")]
    [InlineData(false, false, "(B C ((a1 ())))")]
    [InlineData(true, false, "(B C (a1 ()) ())")]
    public void A_move_never_enters_the_moved_items_own_subtree(bool before, bool intoOwnSubtree, string tree)
    {
        // Moving a into inner, which lies inside a, leaves the tree unchanged for both calls.
        // Moving a to d puts it inside d with MoveControl and just before d with MoveBefore.
        var target = intoOwnSubtree ? inner : d;
        if (before) service.MoveBefore(root, target, a); else service.MoveControl(root, target, a);

        Assert.Equal(tree, Describe(root));
    }

    [Fact]
    public void SetAllowDropDeep_sets_the_container_and_every_container_below_it()
    {
        // Only a and the inner container below it change. root and d keep their default true.
        service.SetAllowDropDeep(a, false);
        Assert.Equal([true, false, false, true], new BaseContainer[] { root, a, inner, d }.Select(x => x.AllowDrop));

        service.SetAllowDropDeep(root, true);
        Assert.All(new BaseContainer[] { root, a, inner, d }, x => Assert.True(x.AllowDrop));
    }
}
