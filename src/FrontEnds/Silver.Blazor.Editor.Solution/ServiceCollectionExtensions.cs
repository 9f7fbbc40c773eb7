/*
 * Registers the editor's services with the dependency-injection container; Program calls it
 * through AddSilverEditor. Every entry is scoped, so with interactive server rendering each user's
 * circuit gets its own instances. Services that take each other in their constructors share those
 * instances within the scope.
 */
using Blazored.Toast;
using Silver.Blazor.Editor.Data;
using Silver.Blazor.ExtendedServices;
using Silver.Services;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.Popups;

namespace Silver.Blazor.Editor;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// The editor's services: scoped, since each holds the open solution or a user's editing state.
    /// </summary>
    public static IServiceCollection AddSilverEditor(this IServiceCollection services)
    {
        services.AddBlazoredToast();
        // SfDialogService is registered under its own class, with no interface, so components
        // inject it by that class.
        services.AddScoped<SfDialogService>();
        // ComponentLoaderService takes ISolutionService, so it reads CurrentSolution from this
        // same scoped instance.
        services.AddScoped<ISolutionService, SolutionService>();
        services.AddScoped<IControllerService, ControllerService>();
        services.AddScoped<ICssService, CssService>();
        services.AddScoped<IActionService, ActionService>();
        services.AddScoped<IComponentLoaderService, ComponentLoaderService>();
        services.AddScoped<ICardEditorService, CardEditorService>();
        services.AddScoped<ISilverBusinessEntityEditService, SilverBusinessEntityEditService>();
        services.AddScoped<ISilverControllerEditService, SilverControllerEditService>();
        services.AddScoped<IBusinessEntityEditService, BusinessEntityEditService>();
        services.AddScoped<ILookupEditService, LookupEditService>();
        services.AddScoped<IActionEditService, ActionEditService>();
        services.AddScoped<IUiStyleState, UiStyleState>();
        return services;
    }
}
