namespace Silver.Models.SearchModels;

/// <summary>
/// One filter of a record search: the property and the value it must hold.
/// </summary>
public class SearchFieldModel
{
    public string Name { get; set; }

    public string Value { get; set; }
}
