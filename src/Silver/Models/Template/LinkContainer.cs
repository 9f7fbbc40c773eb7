namespace Silver.Models.Template;

/// <summary>
/// A container whose content links to Url.
/// </summary>
public class LinkContainer : BaseContainer, ILinkControl
{
    private string url;

    public string Url { get => url; set => Set(ref url, value); }

    public override string GetCardTitle() => Title("Link", Url);
}
