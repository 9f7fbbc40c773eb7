using Silver.Models.EditModel.BusinessEntity;

namespace Silver.Services;

/// <summary>
/// The property names of a business entity, the names cards, records and suggestions use.
/// </summary>
internal static class BusinessEntityPropertyNames
{
    /// <summary>
    /// Each property's BaseEntityPropertyName (its Name when that is empty), across all base
    /// entities, once each, in declaration order.
    /// </summary>
    public static List<string> Get(BusinessEntityEditModel entity)
    {
        return (entity?.BaseEntities ?? new())
            .SelectMany(x => x?.Properties?.Property ?? new())
            .Where(x => x != null)
            .Select(x => string.IsNullOrEmpty(x.BaseEntityPropertyName) ? x.Name : x.BaseEntityPropertyName)
            .Where(x => !string.IsNullOrEmpty(x))
            .Distinct()
            .ToList();
    }
}
