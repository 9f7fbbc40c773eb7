using Silver.BusinessControllers;
using Silver.BusinessEntities;
using Silver.Models.SearchModels;

namespace Silver.Services;

/// <summary>
/// The business controllers of the open solution (the solution service's current one) and the
/// sample records its file holds per business entity.
/// </summary>
public interface IControllerService
{
    /// <summary>
    /// The controller with this name; null when there is none.
    /// </summary>
    SilverBusinessController GetController(string controllerName);

    /// <summary>
    /// The record of the controller's business entity whose key property value is id; a
    /// SilverBusinessEntity with NotFound set when there is none.
    /// </summary>
    Task<SilverBusinessEntity> GetSbeAsync(SilverBusinessController controller, string id);

    /// <summary>
    /// The records of the controller's business entity whose values contain the value of every
    /// search field (case-insensitive); all of them with no search fields.
    /// </summary>
    Task<IEnumerable<SilverBusinessEntity>> GetSbelAsync(SilverBusinessController controller, List<SearchFieldModel> searchFields);

    /// <summary>
    /// An empty record of the controller's business entity.
    /// </summary>
    Task<SilverBusinessEntity> GetNewSbe(SilverBusinessController controller);
}
