namespace Silver.Models.Template;

/// <summary>
/// A placeholder that the designer replaces by the control picked in it.
/// </summary>
public class CardSelector : BaseCard
{
    public override string GetCardTitle() => "Placeholder";
}
