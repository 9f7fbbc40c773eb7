/*
 * Finds a solution's lookup by exact, case-sensitive name; any null along the way, or no match,
 * gives null.
 */
using Silver.Models;
using Silver.Models.EditModel.Lookup;

namespace Silver.Services.EditorServices;

public class LookupEditService : ILookupEditService
{
    public LookupEditModel GetLookup(Solution solution, string lookupName)
    {
        return solution?.SolutionConfigurations?.Lookups?.FirstOrDefault(x => x.Name == lookupName);
    }
}
