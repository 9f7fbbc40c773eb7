namespace Silver.Models.Template;

public class IconCard : BaseCardWithStyle
{
    private string icon;

    /// <summary>
    /// The icon's CSS class, such as "fas fa-star".
    /// </summary>
    public string Icon { get => icon; set => Set(ref icon, value); }

    public override string GetCardTitle() => Title("Icon", Icon);
}
