using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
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

    private static readonly object fileLock = new();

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
            .OrderBy(x => x, StringComparer.OrdinalIgnoreCase)
            .Select(TryReadFile)
            .Where(x => !string.IsNullOrEmpty(x?.Configuration?.ID))
            .ToList();
    }

    public Solution GetSolution(string id)
    {
        var file = FindFile(id);
        if (file == null)
        {
            return null;
        }

        var solution = ReadFile(file);
        if (solution != null)
        {
            CurrentSolution = solution;
        }
        return solution;
    }

    public SolutionConfigurations GetSolutionConfigurations(Solution solution)
    {
        if (solution == null)
        {
            return null;
        }

        solution.SolutionConfigurations ??= new SolutionConfigurations();
        return solution.SolutionConfigurations;
    }

    public void SaveSolutionConfigurations(Solution solution, SolutionConfigurations configurations = null)
    {
        ArgumentNullException.ThrowIfNull(solution);
        if (string.IsNullOrWhiteSpace(solution.Configuration?.ID))
        {
            throw new ArgumentException("The solution has no Configuration.ID.", nameof(solution));
        }

        if (configurations != null)
        {
            solution.SolutionConfigurations = configurations;
        }
        solution.SolutionConfigurations ??= new SolutionConfigurations();

        var file = FindFile(solution.Configuration.ID) ?? Path.Combine(SolutionsPath, solution.Configuration.ID + ".json");
        var json = JsonConvert.SerializeObject(solution, typeof(Solution), JsonSettings);

        lock (fileLock)
        {
            Directory.CreateDirectory(SolutionsPath);
            var temp = file + ".tmp";
            File.WriteAllText(temp, json);
            File.Move(temp, file, true);
        }

        // The solution holds what was saved, not the objects an editor goes on changing: a later
        // Save As that re-identifies the edited layout leaves the stored one as it was.
        solution.SolutionConfigurations = JsonConvert.DeserializeObject<Solution>(json, JsonSettings).SolutionConfigurations;
        CurrentSolution = solution;
    }

    /// <summary>
    /// The solution's file: id.json, or else the file whose Configuration.ID is id.
    /// </summary>
    private string FindFile(string id)
    {
        if (string.IsNullOrWhiteSpace(id) || !Directory.Exists(SolutionsPath))
        {
            return null;
        }

        if (id.IndexOfAny(Path.GetInvalidFileNameChars()) < 0)
        {
            var named = Path.Combine(SolutionsPath, id + ".json");
            if (File.Exists(named))
            {
                return named;
            }
        }

        foreach (var file in Directory.GetFiles(SolutionsPath, "*.json"))
        {
            try
            {
                var fileId = (string)JObject.Parse(ReadText(file))["Configuration"]?["ID"];
                if (fileId == id)
                {
                    return file;
                }
            }
            catch (JsonException)
            {
                // Not a solution file.
            }
        }
        return null;
    }

    private static string ReadText(string file)
    {
        lock (fileLock)
        {
            return File.ReadAllText(file);
        }
    }

    private static Solution TryReadFile(string file)
    {
        try
        {
            return ReadFile(file);
        }
        catch (JsonException)
        {
            // Not a solution file: left out of the list.
            return null;
        }
    }

    private static Solution ReadFile(string file)
    {
        var solution = JsonConvert.DeserializeObject<Solution>(ReadText(file), JsonSettings);
        if (solution == null)
        {
            return null;
        }

        solution.SolutionConfigurations ??= new SolutionConfigurations();
        // Loading goes through the model setters, which mark changes: a loaded card starts
        // without changes.
        foreach (var card in solution.SolutionConfigurations.BusinessEntityCards ?? new())
        {
            card?.ChangeTracker?.AcceptChanges();
        }
        return solution;
    }
}
