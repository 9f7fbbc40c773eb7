/*
 * Checks the designer's rules one at a time, covering what each container menu item adds, splitter
 * orientation and when Remove asks first. It also covers the header's validation, controller and
 * entity choices, and a few drag, palette and animation settings. Several tests change the stored
 * solution with Store before rendering, so the editor loads the changed data. Buttons reads the
 * fourth top-level control of the selected card, which is the container most menu items are chosen
 * on.
 */
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Silver.Blazor.Editor.Components.General.Dropdowns;
using Silver.Blazor.Editor.Components.Solution.BusinessEntityComp;
using Silver.Blazor.Editor.Components.Solution.Cards.Containers;
using Silver.Blazor.Editor.Components.Solution.Cards.Controls;
using Silver.Models.Template;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.Layouts;
using Syncfusion.Blazor.Navigations;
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

        // That container starts with two controls, so Skip(2) leaves only what the menu item
        // added. "2 x" adds two placeholders and "4 x" adds four. Each added control also has to
        // be rendered under its id.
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
        // "Splitter" gives a splitter with IsHorizontal false, and "Splitter Vertical" gives one
        // with IsHorizontal true. Each has exactly two sides.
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
        // For the childless case, an empty container is stored as a top-level control before
        // rendering.
        if (!withChildren) Store(x => x.BusinessEntityCards[0].Controls.Add(empty));
        // The dialog provider is rendered before the card, so it can show the question that Remove
        // asks later.
        var dialogs = Render<SfDialogProvider>();
        var cut = RenderCard(1);
        var card = cut.Instance.SelectedCard;
        var container = withChildren ? Buttons(cut) : card.Controls.Single(x => x.ControlId == empty.ControlId);

        ChooseMenuItem(cut, container.ControlId.ToString(), "Remove");
        // The confirmation text appears only for a container with children. Its Remove Anyway
        // button answers the question, and the removal then goes ahead.
        Assert.Equal(withChildren, dialogs.Markup.Contains("Container Childeren will also be removed"));
        if (withChildren) Button(dialogs, "Remove Anyway").Click();

        // The container has to be gone from both the card model and the rendered markup.
        Assert.DoesNotContain(container, card.Controls);
        Assert.Empty(cut.FindAll($"[id='{container.ControlId}']"));
    }

    [Theory]
    [InlineData("", "Customer", "Invalid Name")]
    [InlineData("Order card", null, "Invalid BusinessEntity")]
    public void Header_shows_the_red_message_and_saves_nothing(string name, string entity, string message)
    {
        var cut = RenderCard(null);
        // Each case leaves one field untouched: an empty name is never typed, and a null entity is
        // never selected.
        if (name != "") cut.FindComponent<SfTextBox>().Find("input").Input(name);
        if (entity != null) cut.FindComponent<BusinessEntityDropDownComponent>().Find("select").Change(entity);
        Button(cut, "Add").Click();

        // Only visible, non-empty red messages are collected. The same message may appear more
        // than once, hence Distinct.
        var shown = cut.FindAll("small.text-danger").Where(x => !x.ClassList.Contains("invisible")).Select(x => x.TextContent).Where(x => x != "");
        Assert.Equal([message], shown.Distinct());
        // No visible red message may be empty.
        Assert.DoesNotContain(cut.FindAll("small.text-danger"), x => !x.ClassList.Contains("invisible") && x.TextContent == "");
        // The store still holds its two cards, so Add stored nothing.
        Assert.Equal(2, Stored().BusinessEntityCards.Count);
    }

    [Fact]
    public void Picked_controller_is_loaded_and_kept_after_a_reload()
    {
        var cut = RenderCard(1);
        // With this controller picked, a placeholder's palette offers no Add Sub Controller
        // button.
        cut.FindComponent<ControllerDropDownComponent>().Find("select").Change("CustomerAdminController");
        ChooseMenuItem(cut, Id(18), "Add Control");
        Assert.Empty(cut.FindAll("button[title='Add Sub Controller']"));
        Button(cut, "Update").Click();

        // A second render reads the saved controller back and shows no Discard button.
        var reloaded = RenderCard(1);
        Assert.Equal("CustomerAdminController", reloaded.Instance.SelectedCard.ControllerName);
        Assert.DoesNotContain("Discard", reloaded.Markup);
    }

    [Fact]
    public void Discard_of_a_new_card_gives_a_blank_card_and_clears_the_selection()
    {
        var page = RenderCardsPage(1);
        // The element selected before New card must not survive Discard. The card's name is null
        // again and the editor service holds no EditCard.
        ById(page.FindComponent<CardEditComponent>(), Id(5)).Click();
        Button(page, "New card").Click();
        page.FindComponent<SfTextBox>().Find("input").Input("Fresh");
        Button(page, "Discard").Click();

        Assert.Null(page.FindComponent<CardEditComponent>().Instance.SelectedCard.Name);
        Assert.Null(Services.GetRequiredService<ICardEditorService>().EditCard);
    }

    [Fact]
    public void Splitter_is_dragged_into_a_container_and_shows_its_stored_sizes()
    {
        // The first splitter side is set to 69 before rendering, so its flex basis shows the
        // stored 69%.
        Store(x => ((ICardContainer)x.BusinessEntityCards[0].Controls[2]).Controls.Cast<SplitterSideContainer>().First().Size.Value = 69);
        var cut = RenderCard(1);
        Assert.Contains("flex:0 1 69%", cut.FindComponents<SfSplitter>().Single(x => x.Instance.ID == Id(13)).Markup);

        // The splitter is dragged by its parent element. After the drop, its element is nested
        // inside the buttons container.
        ById(cut, Id(13)).ParentElement.DragStart();
        ById(cut, Id(18)).Drop();
        Assert.NotNull(ById(cut, Id(18)).QuerySelector($"[id='{Id(13)}']"));
    }

    [Fact]
    public void Placeholder_inside_a_link_container_offers_no_link_container()
    {
        var cut = RenderCard(1);
        ChooseMenuItem(cut, Id(18), "Add Control");
        // A placeholder in the buttons container offers exactly one Add Link container button.
        // Inside the new link container, a placeholder offers properties but no further link
        // container.
        Assert.Single(cut.FindAll("button[title='Add Link container']")).Click();
        var link = Buttons(cut).Controls.Last().ControlId.ToString();
        ChooseMenuItem(cut, link, "Add Control");

        Assert.NotEmpty(ById(cut, link).QuerySelectorAll("button[title='Add Silver Property']"));
        Assert.Empty(ById(cut, link).QuerySelectorAll("button[title='Add Link container']"));
    }

    [Fact]
    public void Entity_with_no_controller_leaves_the_card_no_controller_record_or_designer()
    {
        // An entity with no controller is added to the store. Choosing it clears both
        // ControllerName and BusinessEntityId, the header shows Shared, and no container designer
        // is drawn.
        Store(x => x.BusinessEntities.Add(new() { Name = "Product" }));
        var cut = RenderCard(1);
        cut.FindComponent<BusinessEntityDropDownComponent>().Find("select").Change("Product");

        Assert.Equal((null, null), (cut.Instance.SelectedCard.ControllerName, cut.Instance.SelectedCard.BusinessEntityId));
        Assert.Contains("<i>(Shared)</i>", cut.Markup);
        Assert.Empty(cut.FindComponents<CardContainerComponent>());
    }

    [Fact]
    public void First_animation_choice_is_an_effect_the_tab_group_plays()
    {
        var cut = RenderCard(1);
        // Clicking the tabs element's parent selects the tab group. The first select of its
        // settings column then takes option value "0".
        ById(cut, Id(6)).ParentElement.Click();
        cut.FindComponent<TabsEditColumn>().FindAll("select")[0].Change("0");

        // The stored previous effect is a string. It has to parse as an AnimationEffect, and
        // option 0 gives SlideLeftIn.
        Assert.True(Enum.TryParse(((TabsContainer)cut.Instance.SelectedCard.Controls[1]).AnimationPreviousEffect, out AnimationEffect effect));
        Assert.Equal(AnimationEffect.SlideLeftIn, effect);
    }
}
