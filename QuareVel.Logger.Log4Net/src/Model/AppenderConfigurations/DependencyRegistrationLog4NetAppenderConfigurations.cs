/*
 * Registers the appender configurations under the names that the appender provider later resolves,
 * and passes the log file base name into the two rolling-file ones.
 */
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Logger.Log4Net.Contracts;
using QuareVel.Logger.Log4Net.Contracts.Services;
using QuareVel.Logger.Log4Net.Model.ConfigurationSettings;
using QuareVel.Logger.Log4Net.Model.AppenderConfigurations.PatternLayoutConverters;

namespace QuareVel.Logger.Log4Net.Model.AppenderConfigurations;

internal static class DependencyRegistrationLog4NetAppenderConfigurations
{
    public static void RegisterAppenderConfigurations(ITypeRegistrationService typeRegistrationService, string logFileName)
    {
        // Selected when the loaded AppenderNames contain the value of ConsoleAppenderName.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILog4NetAppenderConfiguration, Log4NetConsoleAppenderConfiguration>(
            Constants.ConsoleAppenderName, null);
        
        // The parameter name logFileName must match the constructor parameter; both rolling-file
        // registrations share one name but differ in contract.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<ILog4NetAppenderConfiguration, Log4NetRollingFileAppenderConfiguration>(
            [TypeRegistrationParameter.Create("logFileName", logFileName)], Constants.RollingFileAppenderName);
        
        // The diagnostic configurer receives this one through its constructor.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<ILog4NetDiagnosticAppenderConfiguration, Log4NetDiagnosticRollingFileAppendConfiguration>(
            [TypeRegistrationParameter.Create("logFileName", logFileName)], Constants.RollingFileAppenderName);
    }
}
