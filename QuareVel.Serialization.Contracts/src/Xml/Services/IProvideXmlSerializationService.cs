using QuareVel.Serialization.Contracts.Services;

namespace QuareVel.Serialization.Xml.Contracts.Services;

/// <summary>
/// Serializes entities as XML.
/// </summary>
public interface IProvideXmlSerializationService<out TRepresentation> : IEntitySerializationProviderService<TRepresentation>
{
}
