/*
 * Fields shared by stored actions: MethodAction adds return variables, and UserAction adds
 * nothing.
 */
namespace Silver.Models.Actions;

public class BaseAction : IAction
{
    public string ActionId { get; set; }

    public string Name { get; set; }

    public List<ActionVariableMeta> LocalVariablesMeta { get; set; } = new();
}
