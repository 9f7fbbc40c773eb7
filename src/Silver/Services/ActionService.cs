/*
 * Lists the solution's method actions, with an empty list when the solution, configuration or
 * actions are missing.
 */
using Silver.Models;
using Silver.Models.Actions;

namespace Silver.Services;

public class ActionService : IActionService
{
    public IEnumerable<MethodAction> GetMethodActions(Solution solution)
    {
        return solution?.SolutionConfigurations?.Actions?.OfType<MethodAction>().ToList()
            ?? new List<MethodAction>();
    }
}
