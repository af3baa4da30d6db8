using QuareVel.Serialization.Contracts.Services;

namespace QuareVel.Serialization.Json.Contracts.Services;

/// <summary>
/// Deserializes entities from JSON (text) or BSON (bytes).
/// </summary>
public interface IProvideJsonDeserializationService<in TRepresentation> : IEntityDeserializationProviderService<TRepresentation>
{
}
