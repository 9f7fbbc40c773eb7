namespace Silver.Models.EditModel.SilverBusinessEntity;

/// <summary>
/// The business entity a controller handles, with its linked lists.
/// </summary>
public class SilverBusinessEntityEditModel
{
    public string BusinessEntityName { get; set; }

    public LinkedLists LinkedLists { get; set; } = new();
}

public class LinkedLists
{
    public List<BusinessEntityList> BusinessEntityList { get; set; } = new();
}
