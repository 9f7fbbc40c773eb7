namespace Silver.Models.Template;

/// <summary>
/// An image from an image property of the business entity, or from Source.
/// </summary>
public class PictureCard : BaseCardWithStyle
{
    private string propertyName;
    private string source;

    public string PropertyName { get => propertyName; set => Set(ref propertyName, value); }
    public string Source { get => source; set => Set(ref source, value); }

    public override string GetCardTitle() => Title("Picture", PropertyName);
}
