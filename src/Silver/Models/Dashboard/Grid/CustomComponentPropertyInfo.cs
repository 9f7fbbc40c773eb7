namespace Silver.Models.Dashboard.Grid;

/// <summary>
/// A parameter of an embeddable component.
/// </summary>
public class CustomComponentPropertyInfo
{
    public string Name { get; set; }

    /// <summary>
    /// The kind of value: "Text", "TextArray", "NumberArray", "Data", "DataTable", "Bool",
    /// "SilverBusinessEntity" or "SilverBusinessEntityList".
    /// </summary>
    public string PropertyTypeName { get; set; }

    /// <summary>
    /// The business entity of the two entity kinds.
    /// </summary>
    public string BusinessEntityType { get; set; }

    public bool Required { get; set; }
}
