/*
 * Maps the string-based serialization and deserialization contracts, both the general entity
 * contracts and the JSON-specific ones, onto the two Newtonsoft-backed services, each with a
 * lifetime-scope registration through the supplied type registration service.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.Serialization.Json.Contracts.Services;
using QuareVel.Serialization.Json.Services;

namespace QuareVel.Serialization.Json;

/// <summary>
/// Registrierung von Diensten welche die Software verwendet.
/// </summary>
public static class DependencyRegistrationJsonSerializationServices
{
    /// <summary>
    /// Dienste im Bestandteil eintragen.
    /// </summary>
    /// <param name="typeRegistrationService">Dienst welcher Typen trägt.</param>
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        // The same implementation type backs both the general entity contract here and the
        // JSON-specific contract below, so callers asking for either one get the Newtonsoft-based
        // serializer.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEntitySerializationProviderService<string>,JsonEntitySerializationProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEntityDeserializationProviderService<string>, JsonEntityDeserializationProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideJsonSerializationService<string>,JsonEntitySerializationProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideJsonDeserializationService<string>, JsonEntityDeserializationProviderService>();

    }
}
