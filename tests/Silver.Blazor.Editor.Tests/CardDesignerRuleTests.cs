using Bunit;
using Silver.Blazor.Editor.Components.Solution.BusinessEntityComp;
using Silver.Blazor.Editor.Components.Solution.Cards.Containers;
using Silver.Models.Template;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Xunit;

namespace Silver.Blazor.Editor.Tests;

/// <summary>
/// The container menu's rules and the card header's validation.
/// </summary>
public class CardDesignerRuleTests : EditorTest
{
    private static ICardContainer Buttons(IRenderedComponent<CardEditComponent> cut) => (ICardContainer)cut.Instance.SelectedCard.Controls[3];

    [Theory]
    [InlineData("Add Control", 1, typeof(CardSelector))]
    [InlineData("2 x", 2, typeof(CardSelector))]
    [InlineData("4 x", 4, typeof(CardSelector))]
    [InlineData("Add Container", 1, typeof(BeContainer))]
    [InlineData("Tabs", 1, typeof(TabsContainer))]
    public void Container_menu_adds_its_count_of_placeholders_or_containers(string item, int count, Type type)
    {
        var cut = RenderCard(1);
        ChooseMenuItem(cut, Id(18), item);

        var added = Buttons(cut).Controls.Skip(2).ToList();
        Assert.Equal(count, added.Count);
        Assert.All(added, x => Assert.IsType(type, x));
        Assert.All(added, x => ById(cut, x.ControlId.ToString()));
    }

    [Theory]
    [InlineData("Splitter", false, "sfs-Vertical")]
    [InlineData("Splitter Vertical", true, "sfs-Horizontal")]
    public void Splitter_menu_items_set_the_orientation_by_their_ids(string item, bool horizontal, string shown)
    {
        var cut = RenderCard(1);
        ChooseMenuItem(cut, Id(18), item);

        var splitter = Assert.IsType<SplitterContainer>(Buttons(cut).Controls.Last());
        Assert.Equal(horizontal, splitter.IsHorizontal);
        Assert.Equal(2, splitter.Controls.OfType<SplitterSideContainer>().Count());
        Assert.Contains(shown, ById(cut, splitter.ControlId.ToString()).ClassName);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Remove_asks_first_only_when_the_container_has_children(bool withChildren)
    {
        var empty = new BeContainer();
        if (!withChildren) Store(x => x.BusinessEntityCards[0].Controls.Add(empty));
        var dialogs = Render<SfDialogProvider>();
        var cut = RenderCard(1);
        var card = cut.Instance.SelectedCard;
        var container = withChildren ? Buttons(cut) : card.Controls.Single(x => x.ControlId == empty.ControlId);

        ChooseMenuItem(cut, container.ControlId.ToString(), "Remove");
        Assert.Equal(withChildren, dialogs.Markup.Contains("Container Childeren will also be removed"));
        if (withChildren) Button(dialogs, "Remove Anyway").Click();

        Assert.DoesNotContain(container, card.Controls);
        Assert.Empty(cut.FindAll($"[id='{container.ControlId}']"));
    }

    [Theory]
    [InlineData("", "Customer", "Invalid Name")]
    [InlineData("Order card", null, "Invalid BusinessEntity")]
    public void Header_shows_the_red_message_and_saves_nothing(string name, string entity, string message)
    {
        var cut = RenderCard(null);
        if (name != "") cut.FindComponent<SfTextBox>().Find("input").Input(name);
        if (entity != null) cut.FindComponent<BusinessEntityDropDownComponent>().Find("select").Change(entity);
        Button(cut, "Add").Click();

        var shown = cut.FindAll("small.text-danger").Where(x => !x.ClassList.Contains("invisible")).Select(x => x.TextContent).Where(x => x != "");
        Assert.Equal([message], shown.Distinct());
        Assert.Equal(2, Stored().BusinessEntityCards.Count);
    }
}
