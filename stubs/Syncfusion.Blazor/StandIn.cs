// Stand-in for the Syncfusion Blazor library, written from this project's calls.
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Syncfusion.Blazor;

/// <summary>A parent that its child settings components register with.</summary>
internal interface IRegister
{
    void Add(object child);
}

/// <summary>Target of the calls the stand-in's script makes back into .NET.</summary>
internal sealed class JsCallback(Func<double[], Task> call)
{
    [JSInvokable]
    public Task Call(double[] args) => call(args);
}

internal static class StandIn
{
    /// <summary>Calls a function of the stand-in's script module.</summary>
    internal static async Task Js(IJSRuntime js, string function, params object[] args)
    {
        try
        {
            await using var module = await js.InvokeAsync<IJSObjectReference>("import", "./_content/Syncfusion.Blazor/syncfusion-standin.js");
            await module.InvokeVoidAsync(function, args);
        }
        catch (JSDisconnectedException)
        {
        }
    }

    /// <summary>
    /// Sets parameters by property name (any casing). Used by components whose properties are also
    /// set from code, so they are plain properties rather than [Parameter] ones.
    /// </summary>
    internal static void Set(object target, ParameterView parameters)
    {
        foreach (var parameter in parameters)
        {
            target.GetType()
                .GetProperty(parameter.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase)?
                .SetValue(target, parameter.Value);
        }
    }
}
