/*
 * Translates the library's own LoggingLevel value into the matching log4net Level.
 */
using QuareVel.Logger.Contracts.Model;

namespace QuareVel.Logger.Log4Net.Contracts.Services;

internal interface IMapLoggingLevelService
{
    log4net.Core.Level Get(LoggingLevel loggingLevel);
}
