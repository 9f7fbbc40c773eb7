using Silver.Models;
using Silver.Models.EditModel.Lookup;

namespace Silver.Services.EditorServices;

public interface ILookupEditService
{
    /// <summary>
    /// The lookup with this name; null when there is none.
    /// </summary>
    LookupEditModel GetLookup(Solution solution, string lookupName);
}
