using Silver.Blazor.ExtendedServices;
using Silver.Models.Actions;
using Silver.Models.Dashboard.Grid;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.EditModel.Controller;
using Silver.Models.EditModel.Lookup;
using Silver.Models.Template;

namespace Silver.Models;

/// <summary>
/// Everything a solution defines.
/// </summary>
public class SolutionConfigurations
{
    public List<BusinessEntityEditModel> BusinessEntities { get; set; } = new();

    public List<BusinessControllerEditModel> Controllers { get; set; } = new();

    /// <summary>
    /// Method and user actions.
    /// </summary>
    public List<BaseAction> Actions { get; set; } = new();

    public List<LookupEditModel> Lookups { get; set; } = new();

    public List<BeCard> BusinessEntityCards { get; set; } = new();

    public List<GridLayoutModel> UserDashboardLayouts { get; set; } = new();

    public List<GridLayoutModel> BusinessEntityGridLayouts { get; set; } = new();

    public List<EmbeddableComponent> Components { get; set; } = new();

    public string Css { get; set; }

    /// <summary>
    /// Business-entity name to its records, each a property-name to value map.
    /// </summary>
    public Dictionary<string, List<Dictionary<string, string>>> Records { get; set; } = new();
}
