using Silver.BusinessControllers;
using Silver.BusinessEntities;

namespace Silver.Models.Template;

/// <summary>
/// What the card designer edits: the card with its controller and sample record.
/// </summary>
public class SbeEditState
{
    public SbeEditState(Solution solution, SilverBusinessController silverBc, SilverBusinessEntity mainSbe, BeCard card, IServiceProvider serviceProvider)
    {
        Solution = solution;
        SilverBc = silverBc;
        MainSbe = mainSbe;
        Card = card;
        ServiceProvider = serviceProvider;
    }

    public Solution Solution { get; }
    public SilverBusinessController SilverBc { get; }
    public SilverBusinessEntity MainSbe { get; }
    public BeCard Card { get; }
    public IServiceProvider ServiceProvider { get; }
    public bool EditMode { get; set; }
}
