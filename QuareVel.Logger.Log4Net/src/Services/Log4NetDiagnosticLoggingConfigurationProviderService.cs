/*
 * Configures log4net for diagnostic logging. It adds the single diagnostic appender to the root
 * logger and sets the root level from the value supplied at registration, ignoring loaded
 * settings.
 */
using System;
using System.Reflection;
using log4net;
using log4net.Repository.Hierarchy;
using QuareVel.Logger.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Logger.Log4Net.Contracts.Services;

namespace QuareVel.Logger.Log4Net.Services;

internal class Log4NetDiagnosticLoggingConfigurationProviderService(
    ILog4NetDiagnosticAppenderConfiguration diagnosticAppenderConfiguration,
    IMapLoggingLevelService mapLoggingLevelService,
    LoggingLevel loggingLevel) : IConfigureLoggerService
{
    private readonly ILog4NetDiagnosticAppenderConfiguration _diagnosticAppenderConfiguration = diagnosticAppenderConfiguration ?? throw new ArgumentNullException(nameof(diagnosticAppenderConfiguration));
    private readonly IMapLoggingLevelService _mapLoggingLevelService = mapLoggingLevelService ?? throw new ArgumentNullException(nameof(mapLoggingLevelService));
    private readonly LoggingLevel _loggingLevel = loggingLevel;

    public void Configure()
    {
        // The repository belongs to the assembly that called Configure; a null repository throws.
        var hierarchy = (Hierarchy)(LogManager.GetRepository(Assembly.GetCallingAssembly()) ?? throw new InvalidOperationException("No calling assembly to equip the logger service."));
        // Without a root logger it returns with nothing added and the repository left unmarked.
        if (hierarchy.Root == null)
        {
            return;
        }

        hierarchy.Root.AddAppender(_diagnosticAppenderConfiguration.Appender);
        hierarchy.Root.Level = _mapLoggingLevelService.Get(_loggingLevel);
        // Marked configured only after the appender and level are in place.
        hierarchy.Configured = true;
    }
}
