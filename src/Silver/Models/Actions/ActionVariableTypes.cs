/*
 * The kinds of action variable; ActionVariableMeta.Type holds one of these.
 */
namespace Silver.Models.Actions;

public enum ActionVariableTypes
{
    BusinessEntity,
    BusinessEntityVariable,
    Entity,
    EntityList,
    Lookup,
    LookupList,
    LookupObject,
    Data,
    DataList,
    DataArray,
    DataTable,
    TextArray,
    NumberArray,
    Bool
}
