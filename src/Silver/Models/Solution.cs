namespace Silver.Models;

/// <summary>
/// An open solution: stored as one JSON file of this object.
/// </summary>
public class Solution
{
    public SolutionConfiguration Configuration { get; set; } = new();

    public SolutionConfigurations SolutionConfigurations { get; set; } = new();
}
