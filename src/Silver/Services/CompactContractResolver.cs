using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Silver.Services;

/// <summary>
/// Writes only what loading needs: a property is left out when it cannot be read back (no
/// setter, not a collection) or when its value equals the value a new instance of the same type
/// starts with. Loading with ObjectCreationHandling.Replace builds each written object as such a
/// new instance, so a left-out value comes back unchanged. Enums are always written. Saving an
/// unchanged solution therefore rewrites the same file.
/// </summary>
internal sealed class CompactContractResolver : DefaultContractResolver
{
    public static readonly CompactContractResolver Instance = new();

    private static readonly JsonSerializer plain = JsonSerializer.Create(new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
    private static readonly ConcurrentDictionary<Type, object> defaults = new();

    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
        var property = base.CreateProperty(member, memberSerialization);
        if (!property.Writable && !typeof(IEnumerable).IsAssignableFrom(property.PropertyType))
        {
            property.ShouldSerialize = _ => false;
        }
        else if (!property.PropertyType.IsEnum)
        {
            property.ShouldSerialize = instance => !EqualsInitial(property, instance);
        }
        return property;
    }

    private static bool EqualsInitial(JsonProperty property, object instance)
    {
        var fresh = defaults.GetOrAdd(instance.GetType(), type => type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : null);
        if (fresh == null)
        {
            return false;
        }
        return JToken.DeepEquals(ToToken(property.ValueProvider.GetValue(instance)), ToToken(property.ValueProvider.GetValue(fresh)));
    }

    private static JToken ToToken(object value) => value == null ? JValue.CreateNull() : JToken.FromObject(value, plain);
}
