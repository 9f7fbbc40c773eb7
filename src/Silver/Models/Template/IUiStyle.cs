/*
 * Exposes the UiStyleBase that a card element is styled with, read-only.
 */
namespace Silver.Models.Template;

public interface IUiStyle
{
    UiStyleBase Style { get; }
}
