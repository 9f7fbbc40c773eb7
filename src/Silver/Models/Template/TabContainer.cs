/*
 * A single tab with header text and optional icons; each instance gets its own TabId.
 */
namespace Silver.Models.Template;

public class TabContainer : BaseContainer
{
    private string headerText = "Tab";
    private string beforeIcon;
    private string afterIcon;

    /// <summary>
    /// Assigned without Set, so changing it marks nothing; "N" formats the Guid as 32 hex digits
    /// without hyphens.
    /// </summary>
    public string TabId { get; set; } = "tab-" + Guid.NewGuid().ToString("N");

    public string HeaderText { get => headerText; set => Set(ref headerText, value); }
    public string BeforeIcon { get => beforeIcon; set => Set(ref beforeIcon, value); }
    public string AfterIcon { get => afterIcon; set => Set(ref afterIcon, value); }

    public override string GetCardTitle() => Title("Tab", HeaderText);
}
