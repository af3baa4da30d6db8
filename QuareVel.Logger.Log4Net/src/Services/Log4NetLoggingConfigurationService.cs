/*
 * Configures log4net from loaded settings. It collects the named appender configurations and adds
 * each appender to the root logger of the calling assembly's repository. It then sets the root
 * level from the settings and marks the repository configured.
 */
using System;
using System.Linq;
using System.Reflection;
using log4net;
using log4net.Repository.Hierarchy;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Logger.Log4Net.Contracts.Services;

namespace QuareVel.Logger.Log4Net.Services;

internal class Log4NetLoggingConfigurationService(
    ILog4NetAppenderConfigurationProviderService appenderConfigurationProviderService,
    IMapLoggingLevelService mapLoggingLevelService) : IConfigureLoggerService
{
    private readonly ILog4NetAppenderConfigurationProviderService _appenderConfigurationProviderService = appenderConfigurationProviderService ?? throw new ArgumentNullException(nameof(appenderConfigurationProviderService));
    private readonly IMapLoggingLevelService _mapLoggingLevelService = mapLoggingLevelService ?? throw new ArgumentNullException(nameof(mapLoggingLevelService));
    
    public void Configure()
    {
        var hierarchy = (Hierarchy)(LogManager.GetRepository(Assembly.GetCallingAssembly()) ?? throw new InvalidOperationException("No calling assembly to equip the logger service."));
        
        // Materialised once so the emptiness check and the loop share one resolved set.
        var appenderConfigurations = _appenderConfigurationProviderService.GetAppenderConfigurations().ToArray();
        // With no appenders or no root logger it returns early, leaving the level and the
        // configured flag untouched.
        if (!appenderConfigurations.Any() || hierarchy.Root == null)
        {
            return;
        }

        foreach (var appenderConfiguration in appenderConfigurations)
        {
            // Null entries from the resolver are skipped.
            if (appenderConfiguration == null)
            {
                continue;
            }
            
            hierarchy.Root.AddAppender(appenderConfiguration.Appender);
        }

        // Reads the level through the provider, which loads settings again.
        hierarchy.Root.Level = _mapLoggingLevelService.Get(_appenderConfigurationProviderService.LoggingLevel);
        hierarchy.Configured = true;
    }
}
