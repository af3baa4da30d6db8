/*
 * Supplies the root logging level and the appender configurations that the logger setup attaches
 * to the root logger.
 */
using System.Collections.Generic;
using QuareVel.Logger.Contracts.Model;

namespace QuareVel.Logger.Log4Net.Contracts.Services;

internal interface ILog4NetAppenderConfigurationProviderService
{
    LoggingLevel LoggingLevel { get; }
    IEnumerable<ILog4NetAppenderConfiguration> GetAppenderConfigurations();
}
