namespace Silver.Models.Actions;

/// <summary>
/// A variable of an action: a local one or a return value. Chart and tile sources store its ID.
/// </summary>
public class ActionVariableMeta
{
    public ActionVariableMeta()
    {
    }

    public ActionVariableMeta(BaseAction action, string name, string id, string description, ActionVariableTypes type)
    {
        ActionId = action?.ActionId;
        ID = id;
        Name = name;
        Description = description;
        Type = type;
    }

    public string ID { get; set; }

    /// <summary>
    /// The name the variable is written with in templates.
    /// </summary>
    public string Name { get; set; }

    public string Description { get; set; }

    public ActionVariableTypes Type { get; set; }

    /// <summary>
    /// The action the variable belongs to.
    /// </summary>
    public string ActionId { get; set; }

    /// <summary>
    /// Set for the business-entity kinds.
    /// </summary>
    public string BusinessEntityName { get; set; }

    /// <summary>
    /// Set for the lookup kinds.
    /// </summary>
    public string LookupName { get; set; }

    public string Source { get; set; }

    public string SourceAction { get; set; }
}
