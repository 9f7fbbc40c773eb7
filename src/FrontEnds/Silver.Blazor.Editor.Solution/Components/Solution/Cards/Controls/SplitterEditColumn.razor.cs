/*
 * Edits a splitter control. After parameters are set, the splitter's first two child controls are
 * exposed as its two sides. A selection handler rejects selections made by swiping.
 */
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.Template;
using Silver.Services.EditorServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Newtonsoft.Json;
using Silver.BusinessEntities;
using Silver.Models.ViewModels;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;

using Silver.Blazor.Editor.Components.Solution.Cards.Utils;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Controls;

public partial class SplitterEditColumn : SilverSolutionComponentBase
{
    /*
     * Context
     */
    [CascadingParameter(Name = "BusinessEntity")]
    public BusinessEntityEditModel BusinessEntity { get; set; }

    /*
     * Prameters
     */
    [Parameter] public SplitterContainer Splitter { get; set; }
    
    public SplitterSideContainer SideA { get; set; }
    public SplitterSideContainer SideB { get; set; }
    
    protected override void OnParametersSet()
    {
        // The splitter must hold at least two controls. A child that is not a
        // SplitterSideContainer leaves its side null instead of throwing.
        SideA = Splitter.Controls[0] as SplitterSideContainer;
        SideB = Splitter.Controls[1] as SplitterSideContainer;
    }
    
    /// <summary>
    /// Handler for a Syncfusion selecting event. It cancels only swipe-driven selections, so
    /// selections from other input still go through.
    /// </summary>
    public void DisableSwiping(Syncfusion.Blazor.Navigations.SelectingEventArgs args)
    {
        if (args.IsSwiped)
        {
            args.Cancel = true; // Swiping is disabled
        }
    }

    /*
     * Services
     */
    [Inject] private ICardEditorService cardES { get; set; }
}
