namespace Silver.Models.Actions;

/// <summary>
/// A call of a method action, by its ActionId.
/// </summary>
public class MethodCallerAction : IAction
{
    public string MethodId { get; set; }
}
