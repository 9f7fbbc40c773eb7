/*
 * A controller's stored definition: its entity with linked lists, and its sub controllers, each of
 * which names another controller.
 */
using Silver.Models.EditModel.SilverBusinessEntity;

namespace Silver.Models.EditModel.Controller;

public class BusinessControllerEditModel
{
    public string Name { get; set; }

    public SilverBusinessEntityEditModel SilverBusinessEntity { get; set; } = new();

    public List<SubController> SubControllers { get; set; } = new();
}
