using Silver.Models;
using Silver.Models.EditModel.Controller;

namespace Silver.Services.EditorServices;

public interface ISilverControllerEditService
{
    /// <summary>
    /// The solution's business controllers.
    /// </summary>
    IEnumerable<BusinessControllerEditModel> GetControllersList(Solution solution);

    /// <summary>
    /// The controller with this name; null when there is none.
    /// </summary>
    BusinessControllerEditModel GetController(Solution solution, string controllerName);
}
