/*
 * The kinds of parameter; Text is the only value and the default.
 */
namespace Silver.Models;

public enum SilverParameterType
{
    Text
}
