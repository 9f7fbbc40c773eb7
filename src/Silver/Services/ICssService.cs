using Silver.Models;

namespace Silver.Services;

public interface ICssService
{
    /// <summary>
    /// The solution's CSS; empty when it has none.
    /// </summary>
    string GetCssContent(Solution solution);
}
