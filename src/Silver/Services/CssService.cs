using Silver.Models;

namespace Silver.Services;

public class CssService : ICssService
{
    public string GetCssContent(Solution solution)
    {
        // No solution or configuration gives an empty string, never null.
        return solution?.SolutionConfigurations?.Css ?? string.Empty;
    }
}
