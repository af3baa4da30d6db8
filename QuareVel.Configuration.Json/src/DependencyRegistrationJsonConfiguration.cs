using QuareVel.IoC.Contracts.Services;
using Microsoft.Extensions.Configuration.Json;

namespace QuareVel.Configuration.Json
{
    /// <summary>
    /// Utility class to encapsulate the registration of the assembly's dependencies.
    /// </summary>
    public static class DependencyRegistrationJsonConfiguration
    {
        /// <summary>
        /// Register the types in the assembly.
        /// </summary>
        /// <param name="typeRegistrationService">The <see cref="ITypeRegistrationService"/> from which to get types definitions.</param>
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
        {
            // JsonConfigurationProvider and JsonConfigurationSource are each registered under
            // their own concrete type, with a lifetime scope. Both registrations are needed for
            // the container to build them.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<JsonConfigurationProvider, JsonConfigurationProvider>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<JsonConfigurationSource, JsonConfigurationSource>();
        }
    }
}
