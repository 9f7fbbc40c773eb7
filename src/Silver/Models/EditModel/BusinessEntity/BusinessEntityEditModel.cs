namespace Silver.Models.EditModel.BusinessEntity;

public class BusinessEntityEditModel
{
    public string Name { get; set; }

    /// <summary>
    /// Name of the key property.
    /// </summary>
    public string KeyProperty { get; set; }

    public List<BaseEntity> BaseEntities { get; set; } = new();
}

public class BaseEntity
{
    public string Name { get; set; }

    public BaseEntityProperties Properties { get; set; } = new();
}

public class BaseEntityProperties
{
    public List<BaseEntityProperty> Property { get; set; } = new();
}

public class BaseEntityProperty
{
    public string Name { get; set; }

    /// <summary>
    /// For example "string", "int", "datetime" or "oledbimage".
    /// </summary>
    public string DataType { get; set; }

    public string BaseEntityPropertyName { get; set; }
}
