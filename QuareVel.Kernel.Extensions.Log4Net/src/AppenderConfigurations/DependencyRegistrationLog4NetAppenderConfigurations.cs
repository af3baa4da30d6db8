using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Infrastructure.IoC.Model;
using QuareVel.Kernel.Extensions.Log4Net.Contracts;

namespace QuareVel.Kernel.Extensions.Log4Net.AppenderConfigurations
{
    /// <summary>
    ///     Type representing the dependency registration helper for the Log4Net appender configurations.
    /// </summary>
    public static class DependencyRegistrationLog4NetAppenderConfigurations
	{
	    /// <summary>
	    ///     Utility method to register the Log4Net appender configurations.
	    /// </summary>
	    /// <param name="typeRegistrationService">The type registration service.</param>
	    /// <param name="logFileName">Log file name (if provided) to be logged in.</param>
	    public static void RegisterAppenderConfigurations(ITypeRegistrationService typeRegistrationService, string logFileName)
	    {
            // Console appender configuration.
	        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILog4NetAppenderConfiguration, Log4NetConsoleAppenderConfiguration>(Constants.ConsoleAppenderName);

	        // RollingFileAppender configuration.
	        TypeRegistrationParameter[] rollingFileAppenderParameters =
	        {
	            TypeRegistrationParameter.Create<string>("logName", logFileName)
	        };
	        // The "logName" parameter binds to the rolling file configuration's constructor
	        // argument; a null or empty name makes that class build a default file name. Keys come
	        // from Constants and must match the names listed in AppenderNames.
	        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<ILog4NetAppenderConfiguration, Log4NetRollingFileAppenderConfiguration>(rollingFileAppenderParameters, Constants.RollingFileAppenderName);
        }
	}
}
