using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;

namespace Silver.Blazor.BlazorExtensions;

public static class NavigationManagerExtensions
{
    /// <summary>
    /// The unescaped value of the query parameter "returnurl" of the current address, or null.
    /// </summary>
    public static string GetReturnUrl(this NavigationManager navigationManager)
    {
        var query = navigationManager.ToAbsoluteUri(navigationManager.Uri).Query;
        return QueryHelpers.ParseQuery(query).TryGetValue("returnurl", out var value) && !string.IsNullOrEmpty(value)
            ? value.ToString()
            : null;
    }
}
