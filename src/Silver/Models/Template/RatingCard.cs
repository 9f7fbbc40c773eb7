/*
 * A rating card with no settings; its tree title is "Rating".
 */
namespace Silver.Models.Template;

public class RatingCard : BaseCard
{
    public override string GetCardTitle() => "Rating";
}
