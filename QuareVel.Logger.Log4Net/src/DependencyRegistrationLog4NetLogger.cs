/*
 * Registers the log4net logging implementation with the container. Every entry point first
 * registers the shared services: the named appender configurations, level mapping, appender
 * provider, ILogger and the log factory, optionally a second time under a Guid key. It then picks
 * the component that configures log4net. The normal configuration service attaches the appenders
 * named in loaded settings. The diagnostic one attaches only the diagnostic rolling file, at a
 * level fixed by the caller.
 */
using System;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Logger.Log4Net.Contracts.Services;
using QuareVel.Logger.Log4Net.Model.AppenderConfigurations;
using QuareVel.Logger.Log4Net.Services;

namespace QuareVel.Logger.Log4Net;

public static class DependencyRegistrationLog4NetLogger
{
    /// <summary>
    /// Same as the Guid overload with no signature, so nothing is registered under a key.
    /// </summary>
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService, string logFileName)
    {
        RegisterBaseServices(typeRegistrationService, null, logFileName);
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConfigureLoggerService, Log4NetLoggingConfigurationService>(null, null);
    }

    public static void RegisterServices(ITypeRegistrationService typeRegistrationService, Guid? factoryDefaultSettingSignature, string logFileName)
    {
        RegisterBaseServices(typeRegistrationService, factoryDefaultSettingSignature, logFileName);
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConfigureLoggerService, Log4NetLoggingConfigurationService>(null, null);
    }

    public static void RegisterDiagnosticServices(ITypeRegistrationService typeRegistrationService, Guid? factoryDefaultSettingSignature, string logFileName, LoggingLevel loggingLevel)
    {
        RegisterBaseServices(typeRegistrationService, factoryDefaultSettingSignature, logFileName);
        
        // The parameter name loggingLevel must match the diagnostic service's constructor
        // parameter, or the value passed here would not reach it.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<
            IConfigureLoggerService, Log4NetDiagnosticLoggingConfigurationProviderService>(
            [TypeRegistrationParameter.Create("loggingLevel", loggingLevel)]);
    }

    private static void RegisterBaseServices(ITypeRegistrationService typeRegistrationService, Guid? factoryDefaultSettingSignature, string logFileName)
    {
        DependencyRegistrationLog4NetAppenderConfigurations.RegisterAppenderConfigurations(typeRegistrationService, logFileName);
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMapLoggingLevelService, MapLoggingLevelService>(null, null);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILog4NetAppenderConfigurationProviderService, Log4NetAppenderConfigurationProviderService>(null, null);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILogger, Log4NetLogger>(null, null);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILogFactoryService, Log4NetLogFactoryService>(null, null);
        
        // With a signature, ILogger and ILogFactoryService are registered a second time, keyed by
        // that Guid, in addition to the unkeyed registrations above.
        if (factoryDefaultSettingSignature.HasValue)
        {
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILogger, Log4NetLogger>(factoryDefaultSettingSignature.Value, null);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILogFactoryService, Log4NetLogFactoryService>(factoryDefaultSettingSignature.Value, null);
        }
    }
}
