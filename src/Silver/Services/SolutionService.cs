using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Silver.Models;

namespace Silver.Services;

/// <summary>
/// The solution store: one JSON file per solution in the folder the setting Silver:SolutionsPath
/// names (relative to the content root; default "Solutions"). Scoped: it remembers the solution
/// it loaded last as the current one.
/// </summary>
public class SolutionService : ISolutionService
{
    /// <summary>
    /// Keeps concrete types of cards, grid items and actions through "$type" names; enums are
    /// written by name. Loading builds every written object anew (Replace), so what a constructor
    /// starts with is not added to twice.
    /// </summary>
    public static readonly JsonSerializerSettings JsonSettings = new()
    {
        TypeNameHandling = TypeNameHandling.Auto,
        Formatting = Formatting.Indented,
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        Converters = { new StringEnumConverter() }
    };

    public string SolutionsPath { get; }

    public Solution CurrentSolution { get; private set; }

    public SolutionService(IConfiguration configuration, IHostEnvironment environment = null)
    {
        var path = configuration?["Silver:SolutionsPath"];
        if (string.IsNullOrWhiteSpace(path))
        {
            path = "Solutions";
        }

        var root = environment?.ContentRootPath;
        if (string.IsNullOrEmpty(root))
        {
            root = Directory.GetCurrentDirectory();
        }

        SolutionsPath = Path.GetFullPath(Path.Combine(root, path));
    }

    public IEnumerable<Solution> GetSolutions()
    {
        if (!Directory.Exists(SolutionsPath))
        {
            return Enumerable.Empty<Solution>();
        }

        return Directory.GetFiles(SolutionsPath, "*.json")
            .Order(StringComparer.OrdinalIgnoreCase)
            .Select(ReadFile)
            .ToList();
    }

    /// <summary>
    /// Reads the solution's file (its id is the file name) afresh, or null when there is none.
    /// </summary>
    public Solution GetSolution(string id)
    {
        var file = FileOf(id);
        if (!File.Exists(file))
        {
            return null;
        }

        CurrentSolution = ReadFile(file);
        return CurrentSolution;
    }

    public SolutionConfigurations GetSolutionConfigurations(Solution solution)
    {
        solution.SolutionConfigurations ??= new SolutionConfigurations();
        return solution.SolutionConfigurations;
    }

    public void SaveSolutionConfigurations(Solution solution, SolutionConfigurations configurations = null)
    {
        if (configurations != null)
        {
            solution.SolutionConfigurations = configurations;
        }

        var json = JsonConvert.SerializeObject(solution, typeof(Solution), JsonSettings);
        Directory.CreateDirectory(SolutionsPath);
        File.WriteAllText(FileOf(solution.Configuration.ID), json);

        // The solution holds what was saved, not the objects an editor goes on changing: a later
        // Save As that re-identifies the edited layout leaves the stored one as it was.
        solution.SolutionConfigurations = JsonConvert.DeserializeObject<Solution>(json, JsonSettings).SolutionConfigurations;
        CurrentSolution = solution;
    }

    private string FileOf(string id) => Path.Combine(SolutionsPath, id + ".json");

    private static Solution ReadFile(string file)
    {
        var solution = JsonConvert.DeserializeObject<Solution>(File.ReadAllText(file), JsonSettings);
        solution.SolutionConfigurations ??= new SolutionConfigurations();
        return solution;
    }
}
