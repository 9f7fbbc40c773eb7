using Microsoft.AspNetCore.Components;
using Silver.Blazor.ExtendedServices;
using Silver.Models;
using Silver.Services;
using Silver.BusinessEntities;
using Silver.BusinessControllers;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.EditModel.Controller;
using Silver.Models.EditModel.SilverBusinessEntity;
using Silver.Models.SearchModels;
using Silver.Services.EditorServices;
using Silver.Models.Template;
using Blazored.Toast.Services;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Containers;

public partial class CardEditComponent : SilverSolutionComponentBase, IDisposable
{
    /// <summary>
    /// Cascaded by an ancestor component and read only in OnInitialized to decide isUpdate.
    /// </summary>
    [CascadingParameter(Name = "SolutionConfigurations")]
    public SolutionConfigurations SolutionConfigurations { get; set; }
    [Parameter]
    public BeCard SelectedCard { get; set; }
    [Parameter]
    public EventCallback<BeCard> OnCardUpsert { get; set; }
    [Parameter]
    public EventCallback<BeCard> OnDiscard { get; set; }
    /// <summary>
    /// Rebuilt by LoadControllerData: the controllers whose business entity name equals the card's
    /// BusinessEntity.
    /// </summary>
    public List<BusinessControllerEditModel> BeRelatedControllers { get; set; } = new List<BusinessControllerEditModel>();
    public SilverBusinessController SilverBc { get; set; }
    public BusinessEntityEditModel BusinessEntity { get; set; }
    public SilverBusinessEntity MainSbe { get; set; }
    public SbeEditState SbeEditState { get; set; }
    /// <summary>
    /// Recomputed from SbeEditState.Solution each time SbeEditState is rebuilt.
    /// </summary>
    private string cssStyle;

    /// <summary>
    /// True when a card with the same ControlId already exists among BusinessEntityCards. It is
    /// computed once in OnInitialized, so a later SelectedCard parameter does not recompute it.
    /// </summary>
    bool isUpdate;

    /// <summary>
    /// Error texts written by Validate; an empty string means that check passed.
    /// </summary>
    string invalidName;
    string invalidProperty;

    /// <summary>
    /// The change tracker currently subscribed, kept so that StateHasChanged can be unsubscribed
    /// from it later.
    /// </summary>
    private IChangeTracker tracker;

    [Inject] private IServiceProvider serviceProvider { get; set; }
    [Inject] private ISilverBusinessEntityEditService sbeES { get; set; }
    [Inject] private ICssService cssService { get; set; }
    [Inject] private ISilverControllerEditService controlerEs { get; set; }
    [Inject] private IControllerService controllerService { get; set; }

    protected override void OnInitialized()
    {
        MainSbe = null;
        // SelectedCard and SolutionConfigurations must already be set on first initialization,
        // because both are dereferenced here.
        isUpdate = SolutionConfigurations.BusinessEntityCards.Any(x => x.ControlId == SelectedCard.ControlId);
    }

    protected override async Task OnParametersSetAsync()
    {
        // This runs on every parameter update, so the previous subscription is removed first;
        // otherwise a reused or swapped card would add StateHasChanged again and the component
        // would re-render once per stacked handler.
        if (tracker != null)
        {
            tracker.Changed -= StateHasChanged;
        }

        // A card without a business entity gets no subscription and no controller data.
        if (SelectedCard is not null && SelectedCard.BusinessEntity is not null)
        {
            tracker = SelectedCard.ChangeTracker;
            tracker.Changed += StateHasChanged;

            await LoadControllerData();
        }
    }

    /// <summary>
    /// Controllers are reloaded for the new entity before validation, so the controller choice and
    /// the error text both follow the new value.
    /// </summary>
    private async Task SetBusinessEntity(string businessEntity)
    {
        SelectedCard.BusinessEntity = businessEntity;
        await LoadControllerData();
        await Validate();
    }

    /// <summary>
    /// Switches the record under the current controller without reloading controllers, and rebuilds
    /// the edit state around it with EditMode off.
    /// </summary>
    private async Task SelectSbe(SilverBusinessEntity sbe)
    {
        MainSbe = sbe;
        SelectedCard.BusinessEntityId = sbe.Data.KeyProperty.ValueToString;
        SbeEditState = new SbeEditState(Solution, SilverBc, MainSbe, SelectedCard, serviceProvider);
        SbeEditState.EditMode = false;
        cssStyle = cssService.GetCssContent(SbeEditState.Solution);
    }

    private async Task LoadControllerData()
    {
        BeRelatedControllers = new();
        var controllers = controlerEs.GetControllersList(Solution);
        var sbes = sbeES.GetList(Solution);

        BeRelatedControllers = controllers
            .Where(x => x.SilverBusinessEntity?.BusinessEntityName == SelectedCard.BusinessEntity)
            .ToList();


        if (BeRelatedControllers != null)
		{
            if (BeRelatedControllers.Count > 0)
            {
                // The card keeps its own controller when it serves this business entity; otherwise
                // (a new card, or another business entity) the first matching controller is taken.
                if (!BeRelatedControllers.Any(x => x.Name == SelectedCard.ControllerName))
                    SelectedCard.ControllerName = BeRelatedControllers.FirstOrDefault().Name;
                await SelectController(SelectedCard.ControllerName);
            }
            else
            {
                // No controller serves this business entity: nothing of another entity's
                // controller, its record or edit state stays on the card.
                SelectedCard.ControllerName = null;
                SelectedCard.BusinessEntityId = null;
                SilverBc = null;
                MainSbe = null;
                SbeEditState = null;
            }
        }
    }

    private async Task PickController(string controllerName)
    {
        SelectedCard.ControllerName = controllerName;
        // A cleared picker only clears the name.
        if (controllerName != null)
            await SelectController(controllerName);
    }

    /// <summary>
    /// Resolves the record for the controller. The card's stored id is tried first. If it is
    /// missing or not found, the first result of a search with no fields is used and its key is
    /// stored. For example, id "42" not found and first result key "7" gives BusinessEntityId "7".
    /// With no results, a new record is used and the id is left as it was.
    /// </summary>
    private async Task SelectController(string controllerName)
    {
        // Cleared so that a record from the previous controller cannot survive when the card has
        // no id.
        MainSbe = null;
        SilverBc = controllerService.GetController(controllerName);

        if (SelectedCard.BusinessEntityId != null)
        {
            MainSbe = await controllerService.GetSbeAsync(SilverBc, SelectedCard.BusinessEntityId);
        }

        if (MainSbe == null || MainSbe.NotFound)
        {
            var sbel = await controllerService.GetSbelAsync(SilverBc, new List<SearchFieldModel>());
            MainSbe = sbel.FirstOrDefault();

            if (MainSbe != null)
                SelectedCard.BusinessEntityId = MainSbe.Data.KeyProperty.ValueToString;
            else
                MainSbe = await controllerService.GetNewSbe(SilverBc);
        }

        SbeEditState = new SbeEditState(Solution, SilverBc, MainSbe, SelectedCard, serviceProvider);
        SbeEditState.EditMode = false;
        cssStyle = cssService.GetCssContent(SbeEditState.Solution);
    }


    /// <summary>
    /// The card is handed to OnCardUpsert only after both checks pass; otherwise the error texts
    /// stay set and nothing is emitted.
    /// </summary>
    private async Task Save()
    {
        await Validate();
        if (isValid)
        {
            await OnCardUpsert.InvokeAsync(SelectedCard);
        }
    }

    /// <summary>
    /// Starts true, so no error is shown before the first validation.
    /// </summary>
    bool isValid = true;

    private async Task Validate()
    {
        // All three fields are reset first so that stale messages clear. The two checks are
        // independent, so both messages can appear together, and whitespace-only values fail.
        isValid = true;
        invalidName = "";
        invalidProperty = "";

        if (string.IsNullOrWhiteSpace(SelectedCard.Name))
        {
            isValid = false;
            invalidName = "Invalid Name";
        }

        if (string.IsNullOrWhiteSpace(SelectedCard.BusinessEntity))
        {
            isValid = false;
            invalidProperty = "Invalid BusinessEntity";
        }
    }

    void IDisposable.Dispose()
    {
        // Detaches from the last tracker so that it no longer calls StateHasChanged on a disposed
        // component.
        if (tracker != null)
        {
            tracker.Changed -= StateHasChanged;
        }
    }
}
