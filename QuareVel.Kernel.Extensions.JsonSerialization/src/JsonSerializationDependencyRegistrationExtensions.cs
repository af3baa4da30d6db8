/*
 * Registers the JSON configuration provider and the string-based entity serialization and
 * deserialization services with the given type registration service, each with lifetime scope.
 */
using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Infrastructure.Serialization.Contracts.Services;
using QuareVel.Kernel.Extensions.JsonSerialization.Services;

namespace QuareVel.Kernel.Extensions.JsonSerialization
{
	public static class JsonSerializationDependencyRegistrationExtensions
	{
		public static void RegisterDefaultExtensions(ITypeRegistrationService typeRegistrationService)
		{
			// Both JSON entity services take this provider in their constructors and cast its
			// Settings to JsonSerializerSettings, so it supplies their settings.
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISerializationConfigurationProviderService, JsonFullPublicPropertySerializationConfigurationProviderService>();
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEntitySerializationProviderService<string>, JsonEntitySerializationProviderService>();
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEntityDeserializationProviderService<string>, JsonEntityDeserializationProviderService>();
		}
	}
}
