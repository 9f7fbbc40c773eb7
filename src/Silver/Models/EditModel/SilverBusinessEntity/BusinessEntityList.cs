/*
 * Names one linked list of a controller's business entity.
 */
namespace Silver.Models.EditModel.SilverBusinessEntity;

public class BusinessEntityList
{
    public string Name { get; set; }
}
