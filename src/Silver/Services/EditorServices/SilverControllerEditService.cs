/*
 * Lists a solution's business controllers as a new list, which is empty when anything along the
 * way is null. GetController searches that list by exact, case-sensitive name and gives null when
 * nothing matches.
 */
using Silver.Models;
using Silver.Models.EditModel.Controller;

namespace Silver.Services.EditorServices;

public class SilverControllerEditService : ISilverControllerEditService
{
    public IEnumerable<BusinessControllerEditModel> GetControllersList(Solution solution)
    {
        return solution?.SolutionConfigurations?.Controllers?.ToList() ?? new List<BusinessControllerEditModel>();
    }

    public BusinessControllerEditModel GetController(Solution solution, string controllerName)
    {
        return GetControllersList(solution).FirstOrDefault(x => x.Name == controllerName);
    }
}
