namespace Silver.Models.Template;

/// <summary>
/// Base of every card control and container.
/// </summary>
public abstract class BaseCard : BaseEditModel, ICardControl
{
    public Guid ControlId { get; set; } = Guid.NewGuid();

    public abstract string GetCardTitle();

    protected static string Title(string kind, string name) => string.IsNullOrEmpty(name) ? kind : $"{kind}: {name}";
}
