/*
 * Code-behind for a card editing column that gets the edited business entity from an ancestor
 * cascade and a card as a parameter, and blocks swipe-driven selection changes.
 */
using Microsoft.AspNetCore.Components;
using Silver.Services.EditorServices;
using Silver.Blazor.Editor.Components.Solution.BusinessEntityComp;
using Silver.Blazor.Editor.Components.Solution.Cards.Utils;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.Template;
using Silver.Models.ViewModels;
using Syncfusion.Blazor.Navigations;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Controls;

public partial class CardPropertyEditColumn : SilverSolutionComponentBase
{

    /// <summary>
    /// Matched by cascade name, so an ancestor must supply a value named BusinessEntity or this
    /// stays null.
    /// </summary>
    [CascadingParameter(Name = nameof(BusinessEntity))]
    public BusinessEntityEditModel BusinessEntity { get; set; }

    [Parameter] public BepCard BepCard { get; set; }

    [Inject] private ICardEditorService cardES { get; set; }

    /// <summary>
    /// Selecting handler that cancels only swiped selections, so other selection changes still go
    /// through.
    /// </summary>
    public void DisableSwiping(SelectingEventArgs args)
    {
        if (args.IsSwiped)
        {
            args.Cancel = true;
        }
    }
}
