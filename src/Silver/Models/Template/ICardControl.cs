namespace Silver.Models.Template;

public interface ICardControl
{
    Guid ControlId { get; set; }

    /// <summary>
    /// A readable name for the card tree, such as "Property: Name".
    /// </summary>
    string GetCardTitle();
}
