using Newtonsoft.Json;

namespace Silver.Models.Template;

/// <summary>
/// Shows one property of the business entity.
/// </summary>
public class BepCard : BaseCard
{
    private static readonly string[] ViewTypes = ["LabelView", "View", "LabelInput", "Input"];

    private string propertyName;
    private string viewType = "LabelView";
    private UiStyleBase view;
    private UiStyleBase label;
    private UiStyleBase input;

    public BepCard()
    {
        View = new();
        Label = new();
        Input = new();
        ChangeTracker.AcceptChanges();
    }

    /// <summary>
    /// How the property shows: its value or an input, with or without its label.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<string> GetViewTypes => ViewTypes;

    public string PropertyName { get => propertyName; set => Set(ref propertyName, value); }
    public string ViewType { get => viewType; set => Set(ref viewType, value); }
    public UiStyleBase View { get => view; set => Set(ref view, value); }
    public UiStyleBase Label { get => label; set => Set(ref label, value); }
    public UiStyleBase Input { get => input; set => Set(ref input, value); }

    public override string GetCardTitle() => Title("Property", PropertyName);
}
