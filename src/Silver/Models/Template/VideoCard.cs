/*
 * A video card with no settings; its tree title is "Video".
 */
namespace Silver.Models.Template;

public class VideoCard : BaseCard
{
    public override string GetCardTitle() => "Video";
}
