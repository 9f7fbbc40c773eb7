/*
 * Implemented by cards that carry a link target in Url.
 */
namespace Silver.Models.Template;

public interface ILinkControl
{
    string Url { get; set; }
}
