/*
 * The two kinds of dynamic-variable content; Embedded is the default.
 */
namespace Silver.Models.Enums;

public enum DynamicVariableTypes
{
    Embedded,
    HtmlAndDynamicVariables
}
