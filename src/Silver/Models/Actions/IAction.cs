namespace Silver.Models.Actions;

/// <summary>
/// Anything that runs an action: a stored action, or a call of a method action.
/// </summary>
public interface IAction
{
}
