/*
 * A lookup's name and columns; GetColumns returns an empty list when Columns is null.
 */
namespace Silver.Models.EditModel.Lookup;

public class LookupEditModel
{
    public string Name { get; set; }

    public List<string> Columns { get; set; } = new();

    public List<string> GetColumns() => Columns ?? new();
}
