namespace Silver.Models.Actions;

/// <summary>
/// An action a user starts from a button.
/// </summary>
public class UserAction : BaseAction
{
}
