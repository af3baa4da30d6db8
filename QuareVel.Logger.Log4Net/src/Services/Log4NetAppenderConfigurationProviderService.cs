/*
 * Reads Log4NetConfigurationSettings through the load service and turns its appender names into
 * appender configurations via the type resolver. Settings are loaded anew on each call, so the
 * level and the names can come from separate loads.
 */
using System;
using System.Collections.Generic;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Model;
using QuareVel.Logger.Log4Net.Contracts;
using QuareVel.Logger.Log4Net.Contracts.Services;
using QuareVel.Logger.Log4Net.Model.ConfigurationSettings;

namespace QuareVel.Logger.Log4Net.Services;

internal class Log4NetAppenderConfigurationProviderService(
    ITypeResolverService typeResolverService,
    ILoadConfigurationService<Log4NetConfigurationSettings> loadConfigurationService) : ILog4NetAppenderConfigurationProviderService
{
    private readonly ITypeResolverService _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
    private readonly ILoadConfigurationService<Log4NetConfigurationSettings> _loadConfigurationService = loadConfigurationService ?? throw new ArgumentNullException(nameof(loadConfigurationService));
    
    public LoggingLevel LoggingLevel => _loadConfigurationService.Load().LoggingLevel;

    public IEnumerable<ILog4NetAppenderConfiguration> GetAppenderConfigurations()
    {
        var appenderConfigurations = new List<ILog4NetAppenderConfiguration>();
        var appenderNames = _loadConfigurationService.Load().AppenderNames;
        // Missing names give an empty sequence, which makes the configuration service return
        // without attaching appenders or setting a level.
        if (appenderNames == null)
        {
            return [];
        }
        
        foreach (var appenderName in appenderNames)
        {
            // Each name is resolved as a registration key; a name listed twice is resolved and
            // added twice.
            appenderConfigurations.Add(_typeResolverService.Resolve<ILog4NetAppenderConfiguration>(appenderName));
        }
        
        return appenderConfigurations;
    }
}
