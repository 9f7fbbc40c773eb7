using Silver.Services;

namespace Silver.Blazor.ExtendedServices;

/// <summary>
/// Reads the embeddable components from the solution the solution service opened last.
/// </summary>
public class ComponentLoaderService : IComponentLoaderService
{
    private readonly ISolutionService solutionService;

    public ComponentLoaderService(ISolutionService solutionService)
    {
        this.solutionService = solutionService;
    }

    public IEnumerable<EmbeddableComponent> GetBusinessEntityEmbeddableComponents()
    {
        return solutionService.CurrentSolution?.SolutionConfigurations?.Components
            ?? Enumerable.Empty<EmbeddableComponent>();
    }
}
