/*
 * A plain container card whose tree title is always "Container".
 */
namespace Silver.Models.Template;

public class BeContainer : BaseContainer
{
    public override string GetCardTitle() => "Container";
}
