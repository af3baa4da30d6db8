using QuareVel.AdoNetCore.VistaDb.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Diagnostics;
using VistaDB.Diagnostic;

namespace QuareVel.AdoNetCore.VistaDb.Internal;

/// <summary>
/// VistaDB logging service.
/// </summary>
public class VistaDbLoggingService : ILog
{
    /// <summary>
    /// The logger service used by the VistaDB logging service.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Initializes a new instance of <see cref="VistaDbLoggingService"/> class.
    /// </summary>
    /// <param name="logFactoryService">The factory service to create a <see cref="ILogger"/>.</param>
    public VistaDbLoggingService(ILogFactoryService logFactoryService)
    {
        _logger = logFactoryService.Create(AdoNetCoreVistaDbConstants.LoggerName);
    }

    /// <inheritdoc/>
    public void WriteMessage(TraceEventType severity, int skipFrames, Exception exception, string detailsXml, string category, string caption, string description)
    {
        // Braces are doubled because the logger treats the message as a format template; a
        // description containing "{0}" would otherwise be read as a placeholder. The details XML
        // is not included.
        var message = $"SkipFrames: \"{skipFrames}\" Category: \"{category}\" Caption: \"{caption}\" Description: \"{description}\"".Replace("{", "{{").Replace("}", "}}");
        switch (severity)
        {
            // Critical is folded into Error.
            case TraceEventType.Critical:
                _logger.Error(exception, message);
                break;
            case TraceEventType.Error:
                _logger.Error(exception, message);
                break;
            case TraceEventType.Warning:
                _logger.Warning(exception, message);
                break;
            // Stop and Resume go to Info. Information, Verbose, Start and Suspend have no case and
            // are dropped without logging.
            case TraceEventType.Stop:
                _logger.Info(exception, message);
                break;
            case TraceEventType.Resume:
                _logger.Info(exception, message);
                break;
        }
    }
}
