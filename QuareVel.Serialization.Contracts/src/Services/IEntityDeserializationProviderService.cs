namespace QuareVel.Serialization.Contracts.Services;

/// <summary>
/// Turns a representation back into an entity.
/// </summary>
public interface IEntityDeserializationProviderService<in TRepresentation>
{
    /// <summary>
    /// Settings the deserializer uses; they must match what the implementation expects.
    /// </summary>
    object Configuration { get; set; }

    T Deserialize<T>(TRepresentation representation) where T : class;
}
