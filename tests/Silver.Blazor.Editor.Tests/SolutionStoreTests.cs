/*
 * Round-trips a solution through the store and checks that each card control and grid item comes
 * back as the same concrete class. One instance of each concrete implementation is added to the
 * demo solution and saved through the injected service. The solution is then reread through a new
 * service and compared by type, in order.
 */
using Microsoft.Extensions.DependencyInjection;
using Silver.Models.Dashboard.Grid;
using Silver.Models.Template;
using Silver.Services;
using Xunit;

namespace Silver.Blazor.Editor.Tests;

/// <summary>
/// The solution file keeps the concrete types of card controls and grid items.
/// </summary>
public class SolutionStoreTests : EditorTest
{
    /// <summary>
    /// Scans the interface's assembly for concrete types that have a parameterless constructor,
    /// skipping BeCard, and orders them by name so both sides list them the same way.
    /// </summary>
    private static IEnumerable<object> Every(Type type) => type.Assembly.GetTypes()
        .Where(x => type.IsAssignableFrom(x) && x != typeof(BeCard) && !x.IsAbstract && !x.IsInterface && x.GetConstructor(Type.EmptyTypes) != null)
        .OrderBy(x => x.Name)
        .Select(Activator.CreateInstance);

    /// <summary>
    /// Flattens the control tree depth-first, with each container's name before its children's
    /// names.
    /// </summary>
    private static IEnumerable<string> Types(ICardControl control) =>
        control is ICardContainer container ? container.Controls.SelectMany(Types).Prepend(control.GetType().Name) : [control.GetType().Name];

    [Fact]
    public void Saved_cards_and_grid_items_are_read_back_with_their_concrete_types()
    {
        var service = Services.GetRequiredService<ISolutionService>();
        var solution = service.GetSolution("demo");
        var configurations = solution.SolutionConfigurations;
        var card = new BeCard { Name = "Every control", Controls = [.. Every(typeof(ICardControl)).Cast<ICardControl>()] };
        card.Controls.Add(new TabsContainer(true));
        card.Controls.Add(new SplitterContainer(true));
        configurations.BusinessEntityCards.Add(card);
        var layout = new GridLayoutModel(true) { LayoutName = "Every tile", LayoutItems = [.. Every(typeof(IGridBaseLayoutItem)).Cast<IGridBaseLayoutItem>()] };
        configurations.UserDashboardLayouts.Add(layout);
        service.SaveSolutionConfigurations(solution);

        // Stored reads through a newly built service rather than the injected one that did the
        // saving.
        var stored = Stored();
        Assert.Equal(configurations.BusinessEntityCards.SelectMany(Types), stored.BusinessEntityCards.SelectMany(Types));
        Assert.Equal(layout.LayoutItems.Select(x => x.GetType()), stored.UserDashboardLayouts.Last().LayoutItems.Select(x => x.GetType()));
        // The demo's own first business-entity layout is checked too, because saving writes it
        // back out.
        Assert.Equal(configurations.BusinessEntityGridLayouts[0].LayoutItems.Select(x => x.GetType()), stored.BusinessEntityGridLayouts[0].LayoutItems.Select(x => x.GetType()));
    }
}
