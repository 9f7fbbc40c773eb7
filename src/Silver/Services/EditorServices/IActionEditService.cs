using Silver.Models;
using Silver.Models.Actions;

namespace Silver.Services.EditorServices;

/// <summary>
/// Editor suggestions for the variables an action offers. A variable is written {{Name}} and a
/// property of a business-entity variable {{Name.Property}}.
/// </summary>
public interface IActionEditService
{
    /// <summary>
    /// The action's local variables and, for each business-entity variable, its properties.
    /// </summary>
    List<MonacoSuggestionModel> GetSuggestions(Solution solution, BaseAction action);

    /// <summary>
    /// The variables of the signed-in user ({{Security.UserName}} ...).
    /// </summary>
    IEnumerable<MonacoSuggestionModel> GetSecuritySuggestions();

    /// <summary>
    /// The method's return variables and, for each business-entity return, its properties.
    /// </summary>
    IEnumerable<MonacoSuggestionModel> GetMethodReturnSuggestions(Solution solution, MethodAction action);

    /// <summary>
    /// Common Bootstrap class names.
    /// </summary>
    IEnumerable<MonacoSuggestionModel> GetFullBootstrapSuggestions();

    /// <summary>
    /// The property names of the variable's business entity; null when it has none.
    /// </summary>
    IEnumerable<string> GetSourceActionBusinessEntityProperties(Solution solution, ActionVariableMeta variable);
}
