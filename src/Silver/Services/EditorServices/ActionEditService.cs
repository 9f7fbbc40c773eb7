/*
 * Builds editor completion suggestions for action scripts: variable names written as {{name}}, a
 * fixed set of security variables and a fixed set of Bootstrap classes. Variable suggestions come
 * from an action's variable metadata. A variable typed as a business entity also adds one
 * {{variable.Property}} entry per property of the entity it names, looked up in the solution by
 * exact name. Property names come from BusinessEntityPropertyNames, so they keep the same order
 * and deduplication that records and cards use. Every list is built anew on each call.
 */
using Silver.Models;
using Silver.Models.Actions;
using Silver.Models.EditModel.BusinessEntity;

namespace Silver.Services.EditorServices;

public class ActionEditService : IActionEditService
{
    /// <summary>
    /// Fixed names, each inserted wrapped in braces like any other variable.
    /// </summary>
    private static readonly string[] securityVariables = { "Security.UserName", "Security.UserId", "Security.Roles" };

    /// <summary>
    /// For these, the name and the insert text are the same class string.
    /// </summary>
    private static readonly string[] bootstrapClasses =
    {
        "container", "row", "col", "d-flex", "d-none", "flex-column", "flex-wrap",
        "justify-content-center", "justify-content-between", "align-items-center",
        "text-center", "text-end", "text-muted", "text-primary", "fw-bold", "fs-5",
        "bg-light", "bg-primary", "border", "rounded", "shadow-sm",
        "p-2", "px-3", "m-2", "mt-3", "mb-3", "gap-2", "w-100", "h-100",
        "btn", "btn-primary", "btn-outline-secondary", "card", "card-body", "badge", "table"
    };

    /// <summary>
    /// The text a variable is written as: {{name}}.
    /// </summary>
    private static string VariableText(string name) => "{{" + name + "}}";

    public List<MonacoSuggestionModel> GetSuggestions(Solution solution, BaseAction action)
    {
        var suggestions = new List<MonacoSuggestionModel>();
        // Only local variables are read; a null action gives an empty list.
        AddVariableSuggestions(suggestions, solution, action?.LocalVariablesMeta);
        return suggestions;
    }

    public IEnumerable<MonacoSuggestionModel> GetSecuritySuggestions()
    {
        return securityVariables.Select(x => new MonacoSuggestionModel { Name = x, InsertText = VariableText(x) }).ToList();
    }

    public IEnumerable<MonacoSuggestionModel> GetMethodReturnSuggestions(Solution solution, MethodAction action)
    {
        var suggestions = new List<MonacoSuggestionModel>();
        AddVariableSuggestions(suggestions, solution, action?.ReturnVariablesMeta);
        return suggestions;
    }

    public IEnumerable<MonacoSuggestionModel> GetFullBootstrapSuggestions()
    {
        return bootstrapClasses.Select(x => new MonacoSuggestionModel { Name = x, InsertText = x }).ToList();
    }

    public IEnumerable<string> GetSourceActionBusinessEntityProperties(Solution solution, ActionVariableMeta variable)
    {
        var entity = FindEntity(solution, variable?.BusinessEntityName);
        // Gives null, not an empty list, when there is no variable, no entity name or no matching
        // entity; an empty list means the entity has no named properties.
        return entity == null ? null : BusinessEntityPropertyNames.Get(entity);
    }

    /// <summary>
    /// One suggestion per property of the entity, {{prefix.Property}} (or {{Property}} with no
    /// prefix). Nothing when the entity is null.
    /// </summary>
    public static void AddBusinessEntitySuggestions(List<MonacoSuggestionModel> suggestions, BusinessEntityEditModel entity, string prefix)
    {
        // A null list is left alone as well, so callers may pass either without checking.
        if (suggestions == null || entity == null)
        {
            return;
        }

        foreach (var property in BusinessEntityPropertyNames.Get(entity))
        {
            // For example, prefix "order" and property "Total" give the name order.Total and the
            // insert text {{order.Total}}.
            var name = string.IsNullOrEmpty(prefix) ? property : prefix + "." + property;
            suggestions.Add(new MonacoSuggestionModel { Name = name, InsertText = VariableText(name) });
        }
    }

    /// <summary>
    /// {{Variable}} for each variable, then {{Variable.Property}} for the properties of a
    /// single business entity.
    /// </summary>
    private static void AddVariableSuggestions(List<MonacoSuggestionModel> suggestions, Solution solution, IEnumerable<ActionVariableMeta> variables)
    {
        foreach (var variable in variables ?? Enumerable.Empty<ActionVariableMeta>())
        {
            var name = variable?.Name;
            // Unnamed variables add nothing, not even their properties.
            if (string.IsNullOrEmpty(name))
            {
                continue;
            }

            suggestions.Add(new MonacoSuggestionModel { Name = name, InsertText = VariableText(name) });

            // Three variable types count as entities; when the entity name is not found in the
            // solution, only the variable itself is added.
            if (variable.Type is ActionVariableTypes.BusinessEntity or ActionVariableTypes.BusinessEntityVariable or ActionVariableTypes.Entity)
            {
                AddBusinessEntitySuggestions(suggestions, FindEntity(solution, variable.BusinessEntityName), name);
            }
        }
    }

    private static BusinessEntityEditModel FindEntity(Solution solution, string entityName)
    {
        if (string.IsNullOrEmpty(entityName))
        {
            return null;
        }
        // Names match exactly and case-sensitively; the first entity with that name wins.
        return solution?.SolutionConfigurations?.BusinessEntities?.FirstOrDefault(x => x.Name == entityName);
    }
}
