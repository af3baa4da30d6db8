using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Kernel.Extensions.Log4Net.AppenderConfigurations;
using QuareVel.Kernel.Extensions.Log4Net.ConfigurationSettings;
using QuareVel.Kernel.Extensions.Log4Net.Services;

namespace QuareVel.Kernel.Extensions.Log4Net
{
    /// <summary>
    ///     Initialization of the class <see cref="Log4NetDependencyRegistrationExtensions"/>
    /// </summary>
    public static class Log4NetDependencyRegistrationExtensions
    {
        /// <summary>
        ///     Method to register extensions in IoC container based on Log4net, these can be replaced and potentially used for testing purposes
        /// </summary>
        /// <param name="typeRegistrationService">The type registration service.</param>
        /// <param name="configurationFileName">Log4Net configuration file name</param>
        /// <param name="logFileName">Log file name (if provided) to be logged in.</param>
        public static void RegisterExtensions(ITypeRegistrationService typeRegistrationService, string configurationFileName = null, string logFileName = null)
        {
            // Logging
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.Infrastructure.Logging.Contracts.Services.IConfigureLoggingService, Log4NetLoggingConfigurationService>();
            // Registered alongside the logging configuration service, which takes this provider in
            // its constructor; both use lifetime scope, so they share one scope. The configuration
            // settings and appender registrations below must also be present before anything is
            // resolved.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.Kernel.Extensions.Log4Net.Contracts.Services.ILog4NetAppenderConfigurationProviderService, Log4NetAppenderConfigurationProviderService>();

            // Configuration services
            DependencyRegistrationLog4NetConfigurationSettings.RegisterConfigurationSettingsLoadServices(typeRegistrationService, configurationFileName);

            // Appender configurations.
            DependencyRegistrationLog4NetAppenderConfigurations.RegisterAppenderConfigurations(typeRegistrationService, logFileName);
        }
    }
}
