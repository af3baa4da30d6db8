namespace QuareVel.Serialization.Contracts.Services;

/// <summary>
/// Turns an entity into its representation.
/// </summary>
public interface IEntitySerializationProviderService<out TRepresentation>
{
    /// <summary>
    /// Settings the serializer uses; they must match what the implementation expects.
    /// </summary>
    object Configuration { get; set; }

    TRepresentation Serialize<T>(T entity) where T : class;
}
