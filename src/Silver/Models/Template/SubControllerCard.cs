namespace Silver.Models.Template;

public class SubControllerCard : BaseCard
{
    private string subControllerName;

    /// <summary>
    /// The BusinessController of the chosen sub controller.
    /// </summary>
    public string SubControllerName { get => subControllerName; set => Set(ref subControllerName, value); }

    public override string GetCardTitle() => Title("Sub controller", SubControllerName);
}
