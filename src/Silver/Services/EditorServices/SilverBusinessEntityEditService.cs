/*
 * Returns a new list of the solution's business entities, or an empty one when the solution, its
 * configurations or the list is null.
 */
using Silver.Models;
using Silver.Models.EditModel.BusinessEntity;

namespace Silver.Services.EditorServices;

public class SilverBusinessEntityEditService : ISilverBusinessEntityEditService
{
    public IEnumerable<BusinessEntityEditModel> GetList(Solution solution)
    {
        return solution?.SolutionConfigurations?.BusinessEntities?.ToList() ?? new List<BusinessEntityEditModel>();
    }
}
