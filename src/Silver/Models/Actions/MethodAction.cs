namespace Silver.Models.Actions;

/// <summary>
/// A method: an action that returns variables.
/// </summary>
public class MethodAction : BaseAction
{
    public List<ActionVariableMeta> ReturnVariablesMeta { get; set; } = new();
}
