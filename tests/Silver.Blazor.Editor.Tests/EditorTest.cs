using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Silver.Blazor.Editor.Components.Pages;
using Silver.Blazor.Editor.Components.Solution.Cards.Containers;
using Silver.Blazor.Editor.Components.Solution.GridDashboardComponents.Grid;
using Silver.Models;
using Silver.Models.Dashboard.Grid;
using Silver.Models.Template;
using Silver.Services;
using Syncfusion.Blazor.Navigations;

namespace Silver.Blazor.Editor.Tests;

/// <summary>
/// The program's services over a copy of the demo solution in a temporary folder; the pages
/// open it and hand it to the first commit's components.
/// </summary>
public abstract class EditorTest : BunitContext
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "silver-tests-" + Guid.NewGuid().ToString("N"));
    private readonly IConfiguration configuration;

    protected EditorTest()
    {
        Directory.CreateDirectory(folder);
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", "demo.json"), Path.Combine(folder, "demo.json"));
        configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["Silver:SolutionsPath"] = folder })
            .Build();
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddSingleton(configuration);
        Services.AddSilverEditor();
    }

    protected NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

    /// <summary>
    /// What the store holds, read through a fresh service.
    /// </summary>
    protected SolutionConfigurations Stored() => new SolutionService(configuration).GetSolution("demo").SolutionConfigurations;

    /// <summary>
    /// Changes the stored solution before a page opens it.
    /// </summary>
    protected void Store(Action<SolutionConfigurations> change)
    {
        var service = new SolutionService(configuration);
        var solution = service.GetSolution("demo");
        change(solution.SolutionConfigurations);
        service.SaveSolutionConfigurations(solution);
    }

    /// <summary>
    /// The cards page on the stored card with this id, or on a new card; its card designer.
    /// </summary>
    protected IRenderedComponent<CardEditComponent> RenderCard(int? id) => RenderCardsPage(id).FindComponent<CardEditComponent>();

    protected IRenderedComponent<CardsPage> RenderCardsPage(int? id)
    {
        var page = Render<CardsPage>(p => p.Add(x => x.SolutionId, "demo").Add(x => x.CardId, id == null ? null : Id(id.Value)));
        if (id == null) Button(page, "New card").Click();
        return page;
    }

    protected static List<GridLayoutModel> Layouts(bool user, SolutionConfigurations configurations) =>
        user ? configurations.UserDashboardLayouts : configurations.BusinessEntityGridLayouts;

    /// <summary>
    /// The page of the user or business-entity dashboard with this id (stored or new).
    /// </summary>
    protected IRenderedComponent<IComponent> RenderDashboard(bool user, string id) => user
        ? Render<UserDashboardPage>(p => p.Add(x => x.SolutionId, "demo").Add(x => x.Id, id))
        : Render<BusinessDashboardPage>(p => p.Add(x => x.SolutionId, "demo").Add(x => x.Id, id));

    /// <summary>
    /// The layout the dashboard editor edits.
    /// </summary>
    protected static GridLayoutModel Edited(IRenderedComponent<IComponent> cut) => cut.FindComponent<MeshCells>().Instance.GridEditState.GridLayout;

    protected static IRenderedComponent<LayoutItemComponent> Tile(IRenderedComponent<IComponent> cut, string id) =>
        cut.FindComponents<LayoutItemComponent>().Single(x => x.Instance.Layout.Id == id);

    /// <summary>
    /// The mesh cell of this 1-based column and row.
    /// </summary>
    protected static IElement Cell(IRenderedComponent<IComponent> cut, int column, int row) =>
        cut.FindAll(".mesh-item").Single(x => Placement(x).Contains($"grid-row-start:{row};") && Placement(x).Contains($"grid-column-start:{column};"));

    protected static string Placement(IElement element) => string.Concat(element.GetAttribute("style").Where(x => !char.IsWhiteSpace(x)));

    protected static string Id(int n) => $"00000000-0000-0000-0000-{n:D12}";

    protected static IElement ById(IRenderedComponent<IComponent> cut, string id) => cut.Find($"[id='{id}']");

    protected static IElement Button(IRenderedComponent<IComponent> cut, string text) =>
        cut.FindAll("button").First(x => x.TextContent.Trim() == text);

    /// <summary>
    /// Calls the .NET callback that the stand-in handed to its script function in the last call
    /// whose arguments match, as the script does on a browser event.
    /// </summary>
    protected void CallBack(IRenderedComponent<IComponent> cut, string function, Func<IReadOnlyList<object>, bool> match, params double[] args)
    {
        var reference = JSInterop.Invocations.Last(x => x.Identifier == function && match(x.Arguments)).Arguments[^1];
        var callback = reference.GetType().GetProperty("Value").GetValue(reference);
        cut.InvokeAsync(() => (Task)callback.GetType().GetMethod("Call").Invoke(callback, [args])).Wait();
    }

    /// <summary>
    /// Right-clicks the element with this id (the menu's target) and clicks the item with this text.
    /// </summary>
    protected void ChooseMenuItem(IRenderedComponent<IComponent> cut, string id, string text)
    {
        CallBack(cut, "menu", x => (string)x[1] == "#" + id, 10, 10, 800);
        var menu = cut.FindComponents<SfContextMenu<MenuItem>>().Single(x => x.Instance.Target == "#" + id);
        menu.FindAll("ul.sfs-menu li").First(x => ItemText(x) == text).Click();
    }

    /// <summary>
    /// The item's own text: its template's span, or else its text beside the icon.
    /// </summary>
    private static string ItemText(IElement item) =>
        (item.QuerySelector("span")?.TextContent ?? string.Concat(item.ChildNodes.OfType<IText>().Select(x => x.Data))).Trim();

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }
}
