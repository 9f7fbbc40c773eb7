/*
 * Horizontal or vertical layout of a tile's buttons; Horizontal is the default.
 */
namespace Silver.Models.Enums;

public enum Orientation
{
    Horizontal,
    Vertical
}
