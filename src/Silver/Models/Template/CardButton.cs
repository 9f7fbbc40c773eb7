/*
 * An action button card that keeps its mode as a name string and parses it back into
 * BeViewButtonMode when asked.
 */
namespace Silver.Models.Template;

/// <summary>
/// An action button; Action holds a BeViewButtonMode name.
/// </summary>
public class CardButton : BaseCardWithStyle
{
    public enum BeViewButtonMode
    {
        Create,
        Assign,
        Search,
        Form
    }

    /// <summary>
    /// Action holds a name rather than the enum, so any string can be stored, and GetButtonMode
    /// decides what it means.
    /// </summary>
    private string action = nameof(BeViewButtonMode.Create);
    private bool defaultStyle = true;
    private string text;
    private string beforeIcon;
    private string afterIcon;

    public string Action { get => action; set => Set(ref action, value); }
    public bool DefaultStyle { get => defaultStyle; set => Set(ref defaultStyle, value); }

    /// <summary>
    /// Null means the default text; likewise for the icons.
    /// </summary>
    public string Text { get => text; set => Set(ref text, value); }
    public string BeforeIcon { get => beforeIcon; set => Set(ref beforeIcon, value); }
    public string AfterIcon { get => afterIcon; set => Set(ref afterIcon, value); }

    public List<string> GetModesList() => Enum.GetNames<BeViewButtonMode>().ToList();

    /// <summary>
    /// A null or unknown name gives Create; TryParse is case-sensitive here, so "assign" also falls
    /// back to Create.
    /// </summary>
    public BeViewButtonMode GetButtonMode() => Enum.TryParse(Action, out BeViewButtonMode mode) ? mode : BeViewButtonMode.Create;

    public override string GetCardTitle() => Title("Button", Action);
}
