/*
 * Registers the JSON public-property configuration provider as this module's
 * ISerializationConfigurationProviderService implementation, with a lifetime-scope registration
 * made through the supplied registration service.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.Serialization.Json.Common.Services;

namespace QuareVel.Serialization.Json.Common;

public static class DependencyRegistrationJsonSerializationCommon
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISerializationConfigurationProviderService, JsonFullPublicPropertySerializationConfigurationProviderService>();
    }
}
