using Silver.Models;
using Silver.Models.EditModel.BusinessEntity;

namespace Silver.Services.EditorServices;

public interface ISilverBusinessEntityEditService
{
    /// <summary>
    /// The solution's business entities.
    /// </summary>
    IEnumerable<BusinessEntityEditModel> GetList(Solution solution);
}
