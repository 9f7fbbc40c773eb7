/*
 * A card with a change-tracked Style, created with a default UiStyleBase that does not count as a
 * change.
 */
namespace Silver.Models.Template;

public abstract class BaseCardWithStyle : BaseCard, IUiStyle
{
    private UiStyleBase style;

    protected BaseCardWithStyle()
    {
        Style = new();
        ChangeTracker.AcceptChanges();
    }

    public UiStyleBase Style { get => style; set => Set(ref style, value); }
}
