namespace Silver.Models.Actions;

/// <summary>
/// A completion offered by the code and text editors: Name is listed, InsertText is inserted.
/// </summary>
public class MonacoSuggestionModel
{
    public string Name { get; set; }

    public string InsertText { get; set; }
}
