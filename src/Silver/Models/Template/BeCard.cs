namespace Silver.Models.Template;

/// <summary>
/// A card template of a business entity: the root container of the designer, or an HTML card.
/// </summary>
public class BeCard : BaseContainer
{
    private string name;
    private string businessEntity;
    private string businessEntityId;
    private string controllerName;
    private TemplateCardType cardType;
    private string htmlContent;

    public string Name { get => name; set => Set(ref name, value); }

    public string BusinessEntity { get => businessEntity; set => Set(ref businessEntity, value); }

    /// <summary>
    /// Key of the sample record shown in the preview.
    /// </summary>
    public string BusinessEntityId { get => businessEntityId; set => Set(ref businessEntityId, value); }

    public string ControllerName { get => controllerName; set => Set(ref controllerName, value); }

    public TemplateCardType CardType { get => cardType; set => Set(ref cardType, value); }

    public string HtmlContent { get => htmlContent; set => Set(ref htmlContent, value); }

    public override string GetCardTitle() => Title("Card", Name);
}
