using Silver.Models;
using Silver.Models.Actions;

namespace Silver.Services;

public interface IActionService
{
    /// <summary>
    /// The solution's method actions.
    /// </summary>
    IEnumerable<MethodAction> GetMethodActions(Solution solution);
}
