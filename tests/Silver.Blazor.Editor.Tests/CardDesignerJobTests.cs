/*
 * Runs twelve end-to-end card designer scenarios through bUnit. Each test renders either the card
 * editor with RenderCard or the whole cards page with RenderCardsPage. It then drives the editor
 * with input, change, click, drag and drop events and context-menu choices. Finally it checks the
 * rendered markup and, after clicking Add or Update, what Stored() holds. Assertions that read
 * Stored() depend on that button click, so the click has to stay before them. RenderCard(1) opens
 * the card that later checks read as BusinessEntityCards[0], and RenderCard(null) starts a new
 * card.
 */
using Bunit;
using Silver.Blazor.Components.CardViews;
using Silver.Blazor.Components.General;
using Silver.Blazor.Editor.Components.Solution.BusinessEntityComp;
using Silver.Blazor.Editor.Components.Solution.Cards.CardsList;
using Silver.Blazor.Editor.Components.Solution.Cards.Containers;
using Silver.Blazor.Editor.Components.Solution.Cards.Controls;
using Silver.Blazor.Editor.Components.Solution.Cards.Utils;
using Silver.Blazor.Editor.Components.General.SilverVariable;
using Silver.Models.Template;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Layouts;
using Xunit;

namespace Silver.Blazor.Editor.Tests;

/// <summary>
/// Jobs 1 to 12: the card designer on the demo solution's cards.
/// </summary>
public class CardDesignerJobTests : EditorTest
{
    [Fact]
    public void Job01_header_adds_a_new_card_with_its_entity_controller_and_sample_record()
    {
        // A null card means nothing is loaded. The name and entity are entered through the same
        // text input and select a user would use.
        var cut = RenderCard(null);
        cut.FindComponent<SfTextBox>().Find("input").Input("Order card");
        cut.FindComponent<BusinessEntityDropDownComponent>().Find("select").Change("Order");

        // These are checked before Add. Choosing the entity already puts its controller, in
        // italics, into the header markup, and the new card offers Discard.
        Assert.Contains("<i>(OrderController)</i>", cut.Markup);
        Assert.Contains("Discard", cut.Markup);
        Button(cut, "Add").Click();

        var stored = Stored().BusinessEntityCards.Single(x => x.Name == "Order card");
        // The stored card has to carry the entity, its controller and the sample record id "100",
        // so choosing an entity also fills in a controller and a record.
        Assert.Equal(("Order", "OrderController", "100"), (stored.BusinessEntity, stored.ControllerName, stored.BusinessEntityId));
    }

    [Fact]
    public void Job02_container_menu_edits_placeholder_direction_and_position()
    {
        var cut = RenderCard(1);
        // The card is held by reference. This lets the container added by the menu be read
        // straight from the fourth top-level control, the container the menu was opened on.
        var card = cut.Instance.SelectedCard;
        ChooseMenuItem(cut, Id(18), "Add Container");
        // The menu appends to the end of that container, so Last() is the new one. Its id string
        // is then used to find its element.
        var added = ((ICardContainer)card.Controls[3]).Controls.Last().ControlId.ToString();

        // Double-clicking the placeholder text brings up an input. The typed text is then
        // committed with the container's first button.
        ById(cut, added).QuerySelectorAll("div").Single(x => x.TextContent == "Right-click to add controls").DoubleClick();
        ById(cut, added).QuerySelector("input").Input("Drop buttons here");
        ById(cut, added).QuerySelector("button").Click();
        // The direction item removes flex-column from the container's classes. The Position item
        // opens a list, and its flex-wrap entry adds flex-wrap.
        ChooseMenuItem(cut, added, "Change direction");
        ChooseMenuItem(cut, added, "Position");
        cut.Find("ul.list.flex-wrap").Click();

        var element = ById(cut, added);
        Assert.Contains("Drop buttons here", element.TextContent);
        Assert.DoesNotContain("flex-column", element.ClassName);
        Assert.Contains("flex-wrap", element.ClassName);
    }

    [Fact]
    public void Job03_copied_control_is_pasted_into_another_container_and_saved()
    {
        var cut = RenderCard(1);
        // The Email property control is copied and then pasted through the menu of the buttons
        // container.
        ChooseMenuItem(cut, Id(5), "Copy");
        ChooseMenuItem(cut, Id(18), "Paste");

        // A copy leaves Email in its first container as well, unlike the drag in Job04.
        Assert.Contains("Email", ById(cut, Id(18)).TextContent);
        Assert.Contains("Email", ById(cut, Id(2)).TextContent);
        Button(cut, "Update").Click();
        var buttons = (ICardContainer)Stored().BusinessEntityCards[0].Controls[3];
        Assert.Equal("Email", ((BepCard)buttons.Controls.Last()).PropertyName);
        // The pasted control is stored as a new control with its own id, not as the copied
        // instance.
        Assert.NotEqual(Guid.Parse(Id(5)), buttons.Controls.Last().ControlId);
    }

    [Fact]
    public void Job04_control_dropped_on_a_container_moves_into_it()
    {
        var cut = RenderCard(1);
        // Dragging moves instead of copying. Email leaves its first container, and the stored
        // control keeps its original id.
        ById(cut, Id(5)).DragStart();
        ById(cut, Id(18)).Drop();

        Assert.Contains("Email", ById(cut, Id(18)).TextContent);
        Assert.DoesNotContain("Email", ById(cut, Id(2)).TextContent);
        Button(cut, "Update").Click();
        Assert.Equal(Guid.Parse(Id(5)), ((ICardContainer)Stored().BusinessEntityCards[0].Controls[3]).Controls.Last().ControlId);
    }

    [Theory]
    [InlineData("Add Silver Property", "Select property")]
    [InlineData("Add LinkedList", "Linked List")]
    [InlineData("Add Sub Controller", "Sub Controller")]
    [InlineData("Add Video", "Video Card")]
    [InlineData("Add Rating", "Rating")]
    public void Job05_palette_button_turns_the_placeholder_into_its_control(string button, string shown)
    {
        var cut = RenderCard(1);
        var card = cut.Instance.SelectedCard;
        // Add Control appends a placeholder holding a type selector to the buttons container.
        // Last() is that placeholder.
        ChooseMenuItem(cut, Id(18), "Add Control");
        var placeholder = ((ICardContainer)card.Controls[3]).Controls.Last().ControlId.ToString();

        // Clicking a palette button found by its title replaces the placeholder. No .type-selector
        // is then left, and the caption of the chosen control shows.
        ById(cut, placeholder).QuerySelector($"button[title='{button}']").Click();

        Assert.Empty(ById(cut, Id(18)).QuerySelectorAll(".type-selector"));
        Assert.Contains(shown, ById(cut, Id(18)).TextContent);
    }

    [Theory]
    [InlineData(4, "LabelInput")]
    [InlineData(19, "Action Type")]
    [InlineData(20, "Include Edit buttons")]
    [InlineData(13, "Orientation")]
    [InlineData(17, "Customer since the first order.")]
    [InlineData(2, "value=\"gap-3\"")]
    public void Job06_settings_column_shows_the_panel_of_the_clicked_element(int id, string shown)
    {
        var cut = RenderCard(1);
        // Clicking an element selects it, and the CardEditorColumn shows that element's settings
        // panel. Each data row pairs an element with a text only its panel shows. For the
        // container that text is its gap-3 value.
        ById(cut, Id(id)).Click();

        Assert.Contains(shown, cut.FindComponent<CardEditorColumn>().Markup);
    }

    [Fact]
    public void Job07_styling_panel_sets_font_weight_and_folds_its_sections()
    {
        var cut = RenderCard(1);
        // This is the control the preview shows as Ada Lovelace. Bold sets font-weight 800 in that
        // span's style.
        ById(cut, Id(4)).Click();
        var styling = cut.FindComponent<StylingComponent>();

        styling.FindAll("button").Single(x => x.TextContent == "Bold").Click();
        Assert.Contains("font-weight:800", cut.FindComponent<CardView>().FindAll("span").Single(x => x.TextContent == "Ada Lovelace").GetAttribute("style"));

        // The first header cell of the styling panel folds its sections. One click hides the Bold
        // button, and a second click shows it again.
        styling.Find("th div").Click();
        Assert.DoesNotContain(styling.FindAll("button"), x => x.TextContent == "Bold");
        styling.Find("th div").Click();
        Assert.Contains(styling.FindAll("button"), x => x.TextContent == "Bold");

        Button(cut, "Update").Click();
        // The weight is stored as the number 800 on the View of the second control in the first
        // top-level container.
        Assert.Equal(800, ((BepCard)((ICardContainer)Stored().BusinessEntityCards[0].Controls[0]).Controls[1]).View.FontWeight);
    }

    [Theory]
    [InlineData(300, 100, "75", "25")]
    [InlineData(100, 200, "33.3333", "66.6667")]
    public void Job08_splitter_drag_stores_both_sides_as_shares_of_100(double a, double b, string shareA, string shareB)
    {
        var cut = RenderCard(1);
        var splitter = cut.FindComponents<SfSplitter>().Single(x => x.Instance.ID == Id(13));
        Assert.Contains("sfs-Horizontal", splitter.Find("div").ClassName);

        // bUnit writes an element reference's id into the blazor:elementReference attribute. The
        // callback predicate compares against this value.
        var element = splitter.Find("div").GetAttribute("blazor:elementReference");
        // Invokes the "splitter" callback whose first argument is this splitter's element, passing
        // 1 and the two pane sizes. For 300 and 100 the shares are 300/400 = 75 and 25. For 100
        // and 200 they are 33.3333 and 66.6667.
        CallBack(cut, "splitter", x => ((Microsoft.AspNetCore.Components.ElementReference)x[0]).Id == element, 1, a, b);

        Assert.Contains($"flex:0 1 {shareA}", cut.FindComponent<CardView>().Markup);
        Button(cut, "Update").Click();
        var sides = ((ICardContainer)Stored().BusinessEntityCards[0].Controls[2]).Controls.Cast<SplitterSideContainer>().ToList();
        // Both sides are stored as percentages that add up to exactly 100, written with at most
        // four decimals and the "%" type.
        Assert.Equal(100m, sides[0].Size.Value + sides[1].Size.Value);
        Assert.Equal((shareA, shareB, "%"), (sides[0].Size.Value.ToString("0.####"), sides[1].Size.Value.ToString("0.####"), sides[1].Size.Type));
    }

    [Fact]
    public void Job09_tab_header_click_selects_the_tab_and_menu_adds_a_tab()
    {
        var cut = RenderCard(1);
        var tabs = ById(cut, Id(6));
        // The second tab header carries its fa-list icon. Clicking that header's div selects the
        // tab, shows Linked List in the tab body and switches the settings column to the tab
        // panel.
        Assert.Contains("fas fa-list", tabs.QuerySelectorAll(".sfs-tab-head")[1].InnerHtml);

        tabs.QuerySelectorAll(".sfs-tab-head div")[1].Click();
        Assert.Contains("Linked List", ById(cut, Id(6)).QuerySelector(".sfs-tab-body").TextContent);
        Assert.Contains("Header Text", cut.FindComponent<CardEditorColumn>().Markup);

        // Add Tab appends a tab titled "Tab" after Details and Orders.
        ChooseMenuItem(cut, Id(6), "Add Tab");
        Assert.Equal(["Details", "Orders", "Tab"], ById(cut, Id(6)).QuerySelectorAll(".sfs-tab-head").Select(x => x.TextContent.Trim()));
    }

    [Fact]
    public void Job10_tree_selects_folds_and_drags_elements_into_the_designer()
    {
        var page = RenderCardsPage(1);
        var designer = page.FindComponent<CardEditComponent>();
        var tree = page.FindComponent<CardListViewComponent>();

        // Clicking a tree row marks it selected and gives the matching designer element the
        // puls-border class.
        TreeItem(tree, "Property: Email").Click();
        Assert.Contains("puls-border", ById(designer, Id(5)).ClassName);
        Assert.Contains("selected", TreeItem(tree, "Property: Email").ClassName);

        // Unchecking the checkbox of the tabs row folds it, so its Tab: Details child is no longer
        // rendered.
        ById(tree, Id(6)).QuerySelector("input[type=checkbox]").Change(false);
        Assert.DoesNotContain("Tab: Details", tree.Markup);

        // A tree row can be dragged onto a designer container. The control moves there, and the
        // tree then lists it under that container.
        TreeItem(tree, "Property: Email").DragStart();
        ById(designer, Id(18)).Drop();
        Assert.Contains("Email", ById(designer, Id(18)).TextContent);
        Assert.Contains("Property: Email", ById(tree, Id(18)).TextContent);
    }

    [Fact]
    public void Job11_html_card_renders_the_edited_html_with_values_css_and_suggestions()
    {
        // The HTML card's CSS is emitted in a style element of the editor.
        var cut = RenderCard(21);
        Assert.Contains(".customer-name { color: #0d6efd; }", cut.Find("style").TextContent);

        var editor = cut.FindComponent<SilverDynamicVariableInput>();
        editor.Find("textarea").Input("<p class=\"city\">{{Customer.City}}</p>");
        var suggestions = editor.Find("select");
        // The suggestion is chosen by its option value, looked up through the option whose text is
        // the component tag.
        suggestions.Change(suggestions.QuerySelectorAll("option").Single(x => x.TextContent == "<Component-CustomerBadge>").GetAttribute("value"));

        var rendered = cut.FindComponent<DynamicHtmlViewer>().Markup;
        // The viewer resolves {{Customer.City}} from the sample record to Manchester and renders
        // the inserted component.
        Assert.Contains("<p class=\"city\">Manchester</p>", rendered);
        Assert.Contains("Component CustomerBadge", rendered);
        Button(cut, "Update").Click();
        // The stored HTML keeps the unresolved placeholder and appends the component tag with a
        // Customer attribute. Only the viewer fills in values.
        Assert.Equal("<p class=\"city\">{{Customer.City}}</p><Component-CustomerBadge Customer=\"value\"  />", Stored().BusinessEntityCards[1].HtmlContent);
    }

    [Fact]
    public void Job12_preview_shows_the_chosen_sample_record()
    {
        var cut = RenderCard(1);
        Assert.Contains("Ada Lovelace", cut.FindComponent<CardView>().Markup);

        cut.Find("button[title='Sample record']").Click();
        // The sample record picker lists records with their id in a strong element. Choosing 2
        // swaps the preview to that record and sets the stored BusinessEntityId.
        cut.FindAll(".list-group-item").Single(x => x.QuerySelector("strong").TextContent == "2").Click();

        Assert.Contains("Alan Turing", cut.FindComponent<CardView>().Markup);
        Button(cut, "Update").Click();
        Assert.Equal("2", Stored().BusinessEntityCards[0].BusinessEntityId);
    }

    /// <summary>
    /// Single() makes the test fail when no tree row, or more than one, has that trimmed title.
    /// </summary>
    private static AngleSharp.Dom.IElement TreeItem(IRenderedComponent<CardListViewComponent> tree, string title) =>
        tree.FindAll(".card-name").Single(x => x.TextContent.Trim() == title);
}
