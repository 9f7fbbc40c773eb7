/*
 * The solution's identity, ID and Name, held in Solution.Configuration.
 */
namespace Silver.Models;

public class SolutionConfiguration
{
    public string ID { get; set; }

    public string Name { get; set; }
}
