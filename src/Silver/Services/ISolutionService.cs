using Silver.Models;

namespace Silver.Services;

public interface ISolutionService
{
    /// <summary>
    /// The solution this service loaded or saved last; null before the first load. Services that
    /// take no Solution argument (controllers, embeddable components) read it.
    /// </summary>
    Solution CurrentSolution { get; }

    /// <summary>
    /// Every solution in the solutions folder, read fresh.
    /// </summary>
    IEnumerable<Solution> GetSolutions();

    /// <summary>
    /// Reads the solution with this id from its file (id.json) and makes it the current solution;
    /// null when there is none.
    /// </summary>
    Solution GetSolution(string id);

    /// <summary>
    /// The configurations of the solution: the same object the solution holds, so changes made to
    /// it are written by the next SaveSolutionConfigurations.
    /// </summary>
    SolutionConfigurations GetSolutionConfigurations(Solution solution);

    /// <summary>
    /// Stores the given configurations in the solution (its own when null) and writes the
    /// solution's file.
    /// </summary>
    void SaveSolutionConfigurations(Solution solution, SolutionConfigurations configurations = null);
}
