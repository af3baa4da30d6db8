using QuareVel.Serialization.Contracts.Services;

namespace QuareVel.Serialization.Json.Contracts.Services;

/// <summary>
/// Serializes entities as JSON (text) or BSON (bytes).
/// </summary>
public interface IProvideJsonSerializationService<out TRepresentation> : IEntitySerializationProviderService<TRepresentation>
{
}
