using Newtonsoft.Json;

namespace Silver.BusinessEntities;

/// <summary>
/// One record of a business entity.
/// </summary>
public class SilverBusinessEntity
{
    /// <summary>
    /// Set when the asked record does not exist.
    /// </summary>
    public bool NotFound { get; set; }

    public SbeData Data { get; set; } = new();
}

public class SbeData
{
    public SbeProperty KeyProperty { get; set; }

    public List<SbeProperty> Properties { get; set; } = new();
}

public class SbeProperty
{
    public string Name { get; set; }

    public string Value { get; set; }

    [JsonIgnore]
    public string ValueToString => Value;
}
