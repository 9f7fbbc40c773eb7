/*
 * The four places a paste can go: Child, Before, After or Replace.
 */
namespace Silver.Models.Template;

public enum CardPasteTypes
{
    Child,
    Before,
    After,
    Replace
}
