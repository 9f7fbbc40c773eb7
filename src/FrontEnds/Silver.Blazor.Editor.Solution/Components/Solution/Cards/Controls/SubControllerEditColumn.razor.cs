/*
 * Builds the combo box options for picking a sub-controller. On each parameter set, every
 * sub-controller configured on the cascaded business controller becomes an entry. Each entry shows
 * the UI name and carries the business controller value as its string value.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Silver.BusinessControllers;
using Silver.BusinessEntities;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.Template;
using Silver.Models.ViewModels;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.DropDowns;
using SubControllerCard = Silver.Models.Template.SubControllerCard;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Controls;

public partial class SubControllerEditColumn : SilverSolutionComponentBase
{
    /*
     * Context
     */
    [CascadingParameter(Name = "SilverBc")]
    public SilverBusinessController SilverBc { get; set; }

    /*
     * Prameters
     */
    [Parameter] public SubControllerCard SubControllerCard { get; set; }
    
    private List<SilverComboBoxModel> SubControllers { get; set; }

    protected override void OnParametersSet()
    {
        // The list is rebuilt from scratch on every parameter set, so configuration changes appear
        // and entries never pile up. An empty configuration yields an empty list.
        SubControllers = new List<SilverComboBoxModel>();
        foreach (var subController in SilverBc.Configuration.SubControllers)
        {
            SubControllers.Add(new SilverComboBoxModel()
            {
                Text = subController.UiName,
                StringValue = subController.BusinessController
            });
        }
    }
}
