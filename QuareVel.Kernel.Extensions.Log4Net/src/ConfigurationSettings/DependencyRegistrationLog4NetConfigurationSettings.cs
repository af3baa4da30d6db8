using QuareVel.Infrastructure.Configuration.Contracts.Services;
using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Infrastructure.IoC.Model;
using QuareVel.Kernel.Extensions.JsonConfiguration.Services;

namespace QuareVel.Kernel.Extensions.Log4Net.ConfigurationSettings
{
    /// <summary>
    ///     Type representing the dependency registrations for configuration settings services.
    /// </summary>
    public static class DependencyRegistrationLog4NetConfigurationSettings
    {
        /// <summary>
        ///     Method to register the configuration settings load services for this package.
        /// </summary>
        /// <param name="typeRegistrationService">The type registration service.</param>
        /// <param name="configurationFileName">The configuration file name to use.</param>
        public static void RegisterConfigurationSettingsLoadServices(ITypeRegistrationService typeRegistrationService, string configurationFileName)
        {
            // The parameter name "fileName" must match the constructor parameter of
            // LoadFileConfigurationService for the container to bind it. A null
            // configurationFileName is passed through as null.
            TypeRegistrationParameter[] configurationFileProvider =
            {
                TypeRegistrationParameter.Create<string>("fileName", configurationFileName)
            };

            // Log4Net service configuration settings load service.
            typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<Log4NetConfigurationSettings>, LoadFileConfigurationService<Log4NetConfigurationSettings>>(configurationFileProvider);
        }
    }
}
