/*
 * An audio card control whose title is always the fixed text "Audio".
 */
namespace Silver.Models.Template;

public class AudioCard : BaseCard
{
    public override string GetCardTitle() => "Audio";
}
