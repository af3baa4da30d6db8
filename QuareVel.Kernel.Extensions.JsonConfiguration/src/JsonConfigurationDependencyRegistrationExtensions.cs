namespace QuareVel.Kernel.Extensions.JsonConfiguration
{
    using QuareVel.Infrastructure.IoC.Contracts.Services;
    using Microsoft.Extensions.Configuration.Json;

    /// <summary>
    /// Provides extension method(s) for ITypeRegistrationService implementations.
    /// </summary>
    public static class JsonConfigurationDependencyRegistrationExtensions
    {
        /// <summary>
        /// Registers the following default extensions.<br/>
        /// <br/>
        /// <seealso cref="JsonConfigurationProvider"/>
        /// <seealso cref="JsonConfigurationSource"/>
        /// </summary>
        /// <param name="typeRegistrationService">The service to register the types with its IoC.</param>
        public static void JsonConfigutationRegisterDefaultExtensions(ITypeRegistrationService typeRegistrationService)
        {
            // Each type is registered as itself, so consumers resolve the concrete JSON provider
            // and source rather than an abstraction. The Try form leaves an existing registration
            // in place, so calling this more than once does not duplicate them.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<JsonConfigurationProvider, JsonConfigurationProvider>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<JsonConfigurationSource, JsonConfigurationSource>();
        }
    }
}
