using QuareVel.Serialization.Contracts.Services;

namespace QuareVel.Serialization.Xml.Contracts.Services;

/// <summary>
/// Deserializes entities from XML.
/// </summary>
public interface IProvideXmlDeserializationService<in TRepresentation> : IEntityDeserializationProviderService<TRepresentation>
{
}
