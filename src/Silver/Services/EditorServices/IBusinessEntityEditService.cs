using Silver.Models;
using Silver.Models.EditModel.BusinessEntity;

namespace Silver.Services.EditorServices;

public interface IBusinessEntityEditService
{
    /// <summary>
    /// The business entity with this name; null when there is none.
    /// </summary>
    BusinessEntityEditModel Get(Solution solution, string entityName);
}
