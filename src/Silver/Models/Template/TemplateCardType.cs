/*
 * The two kinds of card: a container tree or HTML content.
 */
namespace Silver.Models.Template;

public enum TemplateCardType
{
    Container,
    Html
}
