namespace Silver.Blazor.ExtendedServices;

public interface IComponentLoaderService
{
    /// <summary>
    /// The embeddable components of the open solution; empty when none is open.
    /// </summary>
    IEnumerable<EmbeddableComponent> GetBusinessEntityEmbeddableComponents();
}
