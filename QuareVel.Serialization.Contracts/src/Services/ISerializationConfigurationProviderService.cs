namespace QuareVel.Serialization.Contracts.Services;

/// <summary>
/// Provides the settings shared by the serializers; the implementation fixes the concrete settings type.
/// </summary>
public interface ISerializationConfigurationProviderService
{
    object Settings { get; set; }
}
