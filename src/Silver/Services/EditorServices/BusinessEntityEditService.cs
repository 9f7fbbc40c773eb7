/*
 * Finds a solution's business entity by exact, case-sensitive name; a null solution,
 * configurations or entity list, or no match, gives null.
 */
using Silver.Models;
using Silver.Models.EditModel.BusinessEntity;

namespace Silver.Services.EditorServices;

public class BusinessEntityEditService : IBusinessEntityEditService
{
    public BusinessEntityEditModel Get(Solution solution, string entityName)
    {
        return solution?.SolutionConfigurations?.BusinessEntities?.FirstOrDefault(x => x.Name == entityName);
    }
}
