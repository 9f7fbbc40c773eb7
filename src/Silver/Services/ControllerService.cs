/*
 * Serves controllers and business entity records from the current solution's configuration. Each
 * query resolves the controller's entity with GetEntity, reads that entity's records with
 * GetRecords, and maps each matching record through ToSbe into a SilverBusinessEntity whose
 * properties follow the entity's declared order. Records are string-to-string dictionaries grouped
 * under the entity name, so all matching is plain string comparison. Configurations is read anew
 * through solutionService on every access, so a change of the current solution shows at the next
 * call.
 */
using Silver.BusinessControllers;
using Silver.BusinessEntities;
using Silver.Models;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.SearchModels;

namespace Silver.Services;

public class ControllerService : IControllerService
{
    private readonly ISolutionService solutionService;

    public ControllerService(ISolutionService solutionService)
    {
        this.solutionService = solutionService;
    }

    private SolutionConfigurations Configurations => solutionService.CurrentSolution?.SolutionConfigurations;

    public SilverBusinessController GetController(string controllerName)
    {
        var configuration = Configurations?.Controllers?.FirstOrDefault(x => x.Name == controllerName);
        // A new controller wrapper is built on each call; the result is null when no configuration
        // has that name.
        return configuration == null ? null : new SilverBusinessController { Configuration = configuration };
    }

    public Task<SilverBusinessEntity> GetSbeAsync(SilverBusinessController controller, string id)
    {
        var entity = GetEntity(controller);
        // A null id matches no record. When the entity has no KeyProperty, Value returns null and
        // nothing matches. Otherwise the first record whose key equals id wins.
        var record = GetRecords(entity).FirstOrDefault(x => id != null && Value(x, entity.KeyProperty) == id);
        // A missing record does not give null: it gives an empty entity flagged NotFound.
        var sbe = record == null
            ? new SilverBusinessEntity { NotFound = true }
            : ToSbe(entity, record);
        return Task.FromResult(sbe);
    }

    public Task<IEnumerable<SilverBusinessEntity>> GetSbelAsync(SilverBusinessController controller, List<SearchFieldModel> searchFields)
    {
        var entity = GetEntity(controller);
        // Fields with an empty name or value are dropped and filter nothing; with no filters left,
        // every record is returned.
        var filters = (searchFields ?? new()).Where(x => !string.IsNullOrEmpty(x?.Name) && !string.IsNullOrEmpty(x.Value)).ToList();
        // Every remaining filter must hold: the record's value must contain the filter value,
        // ignoring case, and a missing property fails the filter. For example, Name "an" matches
        // "Anna" and "Dan".
        IEnumerable<SilverBusinessEntity> list = GetRecords(entity)
            .Where(record => filters.All(f => Value(record, f.Name)?.Contains(f.Value, StringComparison.OrdinalIgnoreCase) == true))
            .Select(x => ToSbe(entity, x))
            .ToList();
        return Task.FromResult(list);
    }

    public Task<SilverBusinessEntity> GetNewSbe(SilverBusinessController controller)
    {
        var entity = GetEntity(controller);
        // A blank record in which every declared property is present with a null value.
        return Task.FromResult(ToSbe(entity, new Dictionary<string, string>()));
    }

    /// <summary>
    /// The business entity of the controller; an empty one when the solution has none by that
    /// name, so the mapping below always has an entity.
    /// </summary>
    private BusinessEntityEditModel GetEntity(SilverBusinessController controller)
    {
        var name = controller?.Configuration?.SilverBusinessEntity?.BusinessEntityName;
        return Configurations?.BusinessEntities?.FirstOrDefault(x => x.Name == name)
            ?? new BusinessEntityEditModel { Name = name };
    }

    private List<Dictionary<string, string>> GetRecords(BusinessEntityEditModel entity)
    {
        // Records are looked up by entity name; an unnamed entity, no record table or a null entry
        // gives an empty list.
        if (entity.Name != null && Configurations?.Records != null
            && Configurations.Records.TryGetValue(entity.Name, out var records) && records != null)
        {
            // Null records are skipped, so callers can read keys without checks.
            return records.Where(x => x != null).ToList();
        }
        return new List<Dictionary<string, string>>();
    }

    private static string Value(Dictionary<string, string> record, string propertyName)
    {
        return propertyName != null && record.TryGetValue(propertyName, out var value) ? value : null;
    }

    /// <summary>
    /// One SbeProperty per property of the entity (the key property too), then any other value the
    /// record holds; the key property also as Data.KeyProperty.
    /// </summary>
    private static SilverBusinessEntity ToSbe(BusinessEntityEditModel entity, Dictionary<string, string> record)
    {
        var names = BusinessEntityPropertyNames.Get(entity);
        // Extra record keys follow the declared names in the record's key order; for example,
        // declared Id and Name with a record holding Name and Color give Id, Name, Color.
        names.AddRange(record.Keys.Where(x => !names.Contains(x)));

        return new SilverBusinessEntity
        {
            NotFound = false,
            Data = new SbeData
            {
                KeyProperty = new SbeProperty { Name = entity.KeyProperty, Value = Value(record, entity.KeyProperty) },
                Properties = names.Select(x => new SbeProperty { Name = x, Value = Value(record, x) }).ToList()
            }
        };
    }
}
