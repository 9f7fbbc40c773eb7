namespace Silver.Models.EditModel.Controller;

public class SubController
{
    public string Id { get; set; }

    public string UiName { get; set; }

    /// <summary>
    /// Name of the controller shown as the sub controller.
    /// </summary>
    public string BusinessController { get; set; }
}
