/*
 * A card holding Text, whose tree title is built from that text.
 */
namespace Silver.Models.Template;

public class TextCard : BaseCardWithStyle
{
    private string text;

    public string Text { get => text; set => Set(ref text, value); }

    public override string GetCardTitle() => Title("Text", Text);
}
